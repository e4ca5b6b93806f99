using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the script names of script configuration containers.
/// The property represents file name without extension, 
/// or an empty string which means that there is no file name assigned.
/// </summary>
public abstract class ScriptFileNamePropertyEditor : FileNameEditor
{
    protected abstract string FilePath { get; }

    /// <summary>
    /// Called when a new file name has been set by the user.
    /// Should return an actual script object or null if the file name is empty string.
    /// </summary>
    /// <param name="fluonContext">The fluon connection for the current material.</param>
    /// <param name="fluonConfiguration">The fluon configuration for the scripts of the current material.</param>
    /// <param name="configurationContainer">The configuarion container if any, null otherwise.</param>
    /// <param name="fileName">The file name, witout extension.</param>
    protected abstract IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer, string fileName);

    protected override void InitializeDialog(OpenFileDialog ofd)
    {
        // Opens the dialog in the deployed scripts folder for this editor's category.
        ofd.InitialDirectory = DeployedScriptsLib.GetDeployedScriptsFilePath(FilePath, null, false);
        ofd.CheckFileExists = true;
        ofd.Filter = FileNameFilterName;
        ofd.DefaultExt = FileNameExt;
    }

    public override object? EditValue(
        ITypeDescriptorContext? propertyContext, IServiceProvider? provider, object? value)
    {
        // Mono's FileNameEditor has no EditValue, so the dialog is shown here as FileNameEditor
        // shows it. The dialog result loses its folder and extension, so only the bare name is
        // stored.
        using var ofd = new OpenFileDialog { FileName = value as string };
        InitializeDialog(ofd);
        string fileName = Path.GetFileNameWithoutExtension(ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : (string)value!);

        (IFluonConfiguration? fluonConfiguration, IScriptConfigurationContainer? configurationContainer) =
            propertyContext!.GetFluonConfigurationAndConfigurationContainer();

        // The property is written on the container when there is one, otherwise on the fluon
        // configuration.
        if (configurationContainer is not null)
        {
            propertyContext.PropertyDescriptor!.SetValue(configurationContainer, fileName);
        }
        else
        {
            propertyContext.PropertyDescriptor!.SetValue(fluonConfiguration, fileName);
        }

        // The context is fetched after the name is stored, so OnNewFileName reads scripts for the
        // new choice.
        IFluonContext fluonContext = FluonContextManager.GetContext(fluonConfiguration, false, false);

        IScript? script = OnNewFileName(fluonContext, fluonConfiguration!, configurationContainer!, fileName);

        // Applies the script's settings only when a script was found.
        script?.SetNewScriptConfigurationInFluonConfiguration(fluonConfiguration, configurationContainer);

        // Mono's grid reports a change only when the returned name differs from the property's, so
        // the previous name is put back and the grid sets the new one, as it does under .NET.
        propertyContext.PropertyDescriptor.SetValue((object?)configurationContainer ?? fluonConfiguration, value);

        return fileName;
    }

    protected static string FileNameExt => ".cs";
    protected static string FileNameFilterName => "Script files|*.cs";
}

using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Got.Libraries;
using Got.Libraries.Forms;
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
///  Generic editor for the configuration of scripts, 
///  i.e. the script configuration property of script configuration containers.
/// </summary>
public abstract class ScriptConfigurationEditor : UITypeEditor
{
    /// <summary>
    /// Size in pixels of the modal settings form.
    /// </summary>
    public const int FormWidth = 650;
    public const int FormHeight = 500;

    /// <summary>
    /// Static hook shared by every editor instance and subclass; it is null until it is assigned.
    /// </summary>
    public static Action<PropertyDescriptor>? ActionOnChangeValue;

    private IFluonConfiguration? FluonConfiguration;
    private IScriptConfigurationContainer? ConfigurationContainer;
    private IScript? Script;

    /// <summary>
    /// The name of the script whose configuration is to be edited.
    /// </summary>
    protected abstract string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer);

    /// <summary>
    /// The actual script that corresponds to the script configuration name.
    /// </summary>
    protected abstract IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer);

    /// <summary>
    /// Modal makes the property grid show an ellipsis button that opens a dialog.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }

    /// <summary>
    /// Edits the script's configuration in a modal form; each change is written at once into the
    /// fluon configuration and reported through ActionOnChangeValue. Cancel puts the previous text
    /// back. The property is read-only, so the editor writes it and returns what it holds.
    /// </summary>
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        (FluonConfiguration, ConfigurationContainer) = context!.GetFluonConfigurationAndConfigurationContainer();
        Script = GetScript(FluonContextManager.GetContext(FluonConfiguration, false, false), ConfigurationContainer!);
        var scriptConfiguration = Script.LoadScriptConfigurationFromFluonConfiguration(FluonConfiguration, ConfigurationContainer!, false);
        // A script whose configuration is DummyScriptConfiguration has nothing to edit.
        if (scriptConfiguration == null)
        {
            return value;
        }

        using var form = new ConfigurationForm(FormWidth, FormHeight, true, scriptConfiguration, FluonConfiguration, actionOnChangeValue: OnChangeValue);
        form.Text = " " + GetScriptName(FluonConfiguration, ConfigurationContainer!);
        if (form.ShowDialog() == DialogResult.OK)
        {
            Script.SetScriptConfigurationInFluonConfiguration(FluonConfiguration, ConfigurationContainer!, (IScriptConfiguration)form.Configuration);
        }
        else if (!Equals(context.PropertyDescriptor!.GetValue(context.Instance), value))
        {
            context.Instance!.GetType().GetProperty(context.PropertyDescriptor.Name)!.SetValue(context.Instance, value);
            ActionOnChangeValue?.Invoke(context.PropertyDescriptor);
        }
        return context.PropertyDescriptor!.GetValue(context.Instance);
    }

    private void OnChangeValue(IEditableConfiguration originalConfiguration, IEditableConfiguration configuration, PropertyDescriptor propertyDescriptor)
    {
        Script!.SetScriptConfigurationInFluonConfiguration(FluonConfiguration!, ConfigurationContainer!, (IScriptConfiguration)configuration);
        ActionOnChangeValue?.Invoke(propertyDescriptor);
    }
}

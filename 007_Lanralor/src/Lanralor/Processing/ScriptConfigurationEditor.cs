using System.ComponentModel;
using System.Drawing.Design;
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
}

using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the low range color reducer script of a fluon generational story.
/// </summary>
public class LowRangeColorReducerNamePropertyEditor : ColorReducerNamePropertyEditor
{
    /// <summary>
    /// The description goes on the configuration's reducer object, while the settings are cleared
    /// on the edited container.
    /// </summary>
    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.LowRangeColorReducer.Description = fluonContext.LowRangeColorReducer?.Description;
        configurationContainer.ScriptConfiguration = "";
        return fluonContext.LowRangeColorReducer;
    }
}

using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the high range color reducer script of a fluon generational story.
/// </summary>
public class HighRangeColorReducerNamePropertyEditor : ColorReducerNamePropertyEditor
{
    /// <summary>
    /// The description goes on the configuration's reducer object, while the settings are cleared
    /// on the edited container.
    /// </summary>
    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.HighRangeColorReducer.Description = fluonContext.HighRangeColorReducer?.Description;
        configurationContainer.ScriptConfiguration = "";
        return fluonContext.HighRangeColorReducer;
    }
}

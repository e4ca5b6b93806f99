using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the infinite range color reducer script of a fluon generational story.
/// </summary>
public class InfiniteRangeColorReducerNamePropertyEditor : ColorReducerNamePropertyEditor
{
    /// <summary>
    /// The description goes on the configuration's reducer object, while the settings are cleared
    /// on the edited container.
    /// </summary>
    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.InfiniteRangeColorReducer.Description = fluonContext.InfiniteRangeColorReducer?.Description;
        configurationContainer.ScriptConfiguration = "";
        return fluonContext.InfiniteRangeColorReducer;
    }
}

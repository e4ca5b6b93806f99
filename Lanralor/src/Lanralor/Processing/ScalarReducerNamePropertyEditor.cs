/*
 * Points the file dialog at the ScalarReducers folder. After a new name is chosen, it copies the
 * context's scalar reducer description into the fluon configuration, clears the reducer's script
 * configuration text and returns the reducer, which may be null.
 */
using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the scalar reducer script of a fluon generational story.
/// </summary>
public class ScalarReducerNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get { return "ScalarReducers"; }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.ScalarReducerDescription = fluonContext.ScalarReducer?.Description;
        fc.ScalarReducerScriptConfiguration = "";
        return fluonContext.ScalarReducer;
    }
}

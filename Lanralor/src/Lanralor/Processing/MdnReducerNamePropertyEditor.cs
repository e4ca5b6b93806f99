/*
 * Points the file dialog at the MdnReducers folder. After a new name is chosen, it copies the
 * context's reducer description into the fluon configuration, clears the reducer's script
 * configuration text and returns the reducer, which may be null.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the MDN reducer file of a fluon generational story.
/// </summary>
public class MdnReducerNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "MdnReducers";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.MdnReducerDescription = fluonContext.MdnReducer?.Description;
        fc.MdnReducerScriptConfiguration = "";
        return fluonContext.MdnReducer;
    }
}

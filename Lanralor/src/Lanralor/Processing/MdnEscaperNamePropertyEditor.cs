/*
 * Points the file dialog at the MdnEscapers folder. After a new name is chosen, it copies the
 * context's escaper description into the fluon configuration, clears the escaper's script
 * configuration text and returns the escaper, which may be null.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the MDN escaper file of a fluon generational story.
/// </summary>
public class MdnEscaperNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "MdnEscapers";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.MdnEscaperDescription = fluonContext.MdnEscaper?.Description;
        fc.MdnEscaperScriptConfiguration = "";
        return fluonContext.MdnEscaper;
    }
}

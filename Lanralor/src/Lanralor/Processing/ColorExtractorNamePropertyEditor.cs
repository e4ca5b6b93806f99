/*
 * Points the file dialog at the ColorExtractors folder. After a new name is chosen, it copies the
 * context's color extractor description into the fluon configuration, clears the extractor's
 * script configuration text and returns the extractor, which may be null.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the color extractor of a fluon generational story.
/// </summary>
public class ColorExtractorNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "ColorExtractors";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.ColorExtractorDescription = fluonContext.ColorExtractor?.Description;
        fc.ColorExtractorScriptConfiguration = "";
        return fluonContext.ColorExtractor;
    }
}

/*
 * Points the file dialog at the Palettes folder. Choosing a palette script copies the script
 * palette's description, switches UseManualPalette off, clears the palette script configuration
 * text and returns the script palette, which may be null.
 */
using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the palette script of a fluon generational story.
/// </summary>
public class PaletteNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get { return "Palettes"; }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.PaletteDescription = fluonContext.ScriptPalette?.Description;
        fc.UseManualPalette = false;
        fc.PaletteScriptConfiguration = "";
        return fluonContext.ScriptPalette;
    }
}

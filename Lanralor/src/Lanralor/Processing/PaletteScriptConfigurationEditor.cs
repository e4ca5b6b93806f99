using Lanralor.Dependz;

namespace Lanralor.Processing;
public class PaletteScriptConfigurationEditor : ScriptConfigurationEditor
{
    /// <summary>
    /// Takes the name and script from the fluon configuration and context; the container argument
    /// is ignored.
    /// </summary>
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.PaletteName;
    }

    /// <summary>
    /// Uses ScriptPalette, as the name editor does, not the ActivePalette.
    /// </summary>
    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.ScriptPalette;
    }
}

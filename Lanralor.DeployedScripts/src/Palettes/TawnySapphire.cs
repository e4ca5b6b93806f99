// #lib PaletteToneExtensions
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.DeployedScripts.Libraries;

namespace Lanralor.DeployedScripts.Palettes;

public class TawnySapphire : BitonalGradientPalette<DummyScriptConfiguration>
{
    protected override IBitonalGradientPaletteConfiguration GetSpecificConfiguration(IFluonConfiguration fc, IPaletteContext paletteContext)
    {
        var conf = base.GetSpecificConfiguration(fc, paletteContext);

        var colorModel = paletteContext.OC.ColorModel.Value;

        // The tone presets are applied for every palette variant, not only Specific. Tone 1 gets
        // the Tawny preset with the extra arguments 100 and 0, and tone 2 gets the Sapphire
        // preset.
        conf.TawnyTone1(colorModel, 100, 0);
        conf.SapphireTone2(colorModel);

        return conf;
    }
}

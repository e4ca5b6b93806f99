using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes;
/// <summary>
/// Two-tone gradient that supplies only its hues. Each hue has its own value per colour model.
/// </summary>
public class EmeraldFuchsia : BitonalGradientPaletteWithHues<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override int ToneHue1( ColorModelName colorModel )
  {
    // The Hsl/Hcl value comes first and the Hcj value second.
    return PaletteExtensions.SelectForColorModel( colorModel,
      3200,   // Hsl/Hcl
      4000    // Hcj
    );
  }

  protected override int ToneHue2( ColorModelName colorModel )
  {
    return PaletteExtensions.SelectForColorModel( colorModel,
      8500,  // Hsl/Hcl
      9000   // Hcj
    );
  }
}

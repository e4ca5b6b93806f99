using Lanralor.Dependz;

namespace Lanralor.DeployedScripts.Palettes;
/// <summary>
/// Two-tone gradient that supplies only its hues. Each hue has its own value per colour model.
/// </summary>
public class EmeraldFuchsia : BitonalGradientPaletteWithHues<Dependz.Configuration.DummyScriptConfiguration>
{
  protected override int ToneHue1( ColorModelName colorModel )
  {
    // The Luvw value comes first and the Jch value second.
    return PaletteExtensions.SelectForColorModel( colorModel,
      3200,   // Luvw
      4000    // Jch
    );
  }

  protected override int ToneHue2( ColorModelName colorModel )
  {
    return PaletteExtensions.SelectForColorModel( colorModel,
      8500,  // Luvw
      9000   // Jch
    );
  }
}

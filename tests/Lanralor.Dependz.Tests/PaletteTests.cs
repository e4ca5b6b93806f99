/*
 * Loads a palette whose colour runs from blue at 0 to yellow at 1 and checks the 8-bit colour
 * returned for a scalar at both ends and at 0.25.
 */
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;

namespace Lanralor.Dependz.Tests;

public class PaletteTests
{
    private class BlueToYellow : Palette<DummyScriptConfiguration>
    {
        public override int FullSize => 1001;
        public override int QuickSize => 101;
        protected override void InitializeCache(IFluonConfiguration fc) { }
        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar) => PixelRgbColor.FromRgbScalar(scalar, scalar, 1 - scalar);
    }

    [Theory]
    [InlineData(0, 0, 255)]
    [InlineData(0.25, 64, 191)]
    [InlineData(1, 255, 0)]
    public void PaletteGivesTheColourOfAScalar(double scalar, byte red, byte blue)
    {
        var palette = new BlueToYellow();
        palette.Load(Fake<IFluonConfiguration>.Create(new()), false);

        var color = palette.GetColorFromScalar(scalar);

        // Red and green follow the scalar and blue its complement: 0.25 × 255 = 63.75 becomes 64,
        // and 0.75 × 255 = 191.25 becomes 191.
        Assert.Equal((red, red, blue), (color.R8Bits, color.G8Bits, color.B8Bits));
    }
}

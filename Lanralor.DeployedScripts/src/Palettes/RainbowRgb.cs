/*
 * Precomputes a 1280-color RGB table made of five 256-step 8-bit ramps: black to red, red to
 * yellow, yellow to cyan, cyan to magenta, and magenta back to black. Each ramp ends on the color
 * where the next one starts. The full and quick sizes are equal, and colors come only from this
 * table, so ComputeColor throws if it is ever called.
 */
using System;
using System.Collections.Generic;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Color;

namespace Lanralor.DeployedScripts.Palettes;

public class RainbowRgb : Palette<DummyScriptConfiguration>
{
#pragma warning disable SA1623 // (not my fault)
    private const int colorCount = 256;

    /// <summary>
    /// Five ramps of 256 entries give 1280 entries in all.
    /// </summary>
    public override int FullSize
        => colorCount * 5;

    public override int QuickSize
        => FullSize;

    protected override void InitializeCache(IFluonConfiguration fc) { }

    protected override IList<PixelRgbColor> CacheColors()
    {
        var colors = new PixelRgbColor[FullSize];

        // Each pass writes one entry into each of the five ramps at offsets 0, 256, 512, 768 and
        // 1024. For example, index 300 is ramp 1 with i = 44, which gives (255, 44, 0).
        for (var i = 0; i < colorCount; i++)
        {
            colors[i] = PixelRgbColor.FromRgb8Bits((byte)i, 0, 0);
            colors[i + colorCount] = PixelRgbColor.FromRgb8Bits(colorCount - 1, (byte)i, 0);
            colors[i + (colorCount * 2)] = PixelRgbColor.FromRgb8Bits((byte)(colorCount - 1 - i), colorCount - 1, (byte)i);
            colors[i + (colorCount * 3)] = PixelRgbColor.FromRgb8Bits((byte)i, (byte)(colorCount - 1 - i), colorCount - 1);
            colors[i + (colorCount * 4)] = PixelRgbColor.FromRgb8Bits((byte)(colorCount - 1 - i), 0, (byte)(colorCount - 1 - i));
        }

        return colors;
    }

    /// <summary>
    /// Throws on any call, because this palette provides colors only through the cached table.
    /// </summary>
    protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        => throw new InvalidOperationException();
#pragma warning restore SA1623
}

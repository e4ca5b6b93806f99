/*
 * Palette that fills its color cache with one unmirrored ramp from index 0 to the last index, one
 * RGB channel per PaletteS1, PaletteS2 and PaletteS3 setting. Validate limits each setting to
 * -1..1, and ComputeColor throws InvalidOperationException rather than computing a color.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;
using System.Collections.Generic;

namespace Lanralor.DeployedScripts.Palettes
{
    public class BlackWhiteNoMirror : Palette<DummyScriptConfiguration>
    {
        public override int FullSize => 131070;

        public override int QuickSize => 256;

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            IPaletteConfiguration pal = fc.PaletteOverridingConfiguration;

            if ((pal.PaletteS1 < -1) || (pal.PaletteS1 > 1))
            {
                throw new ArgumentException("BlackWhiteNoMirror: PaletteS1 < -1 || PaletteS1 > 1");
            }

            if ((pal.PaletteS2 < -1) || (pal.PaletteS2 > 1))
            {
                throw new ArgumentException("BlackWhiteNoMirror: PaletteS2 < -1 || PaletteS2 > 1");
            }

            if ((pal.PaletteS3 < -1) || (pal.PaletteS3 > 1))
            {
                throw new ArgumentException("BlackWhiteNoMirror: PaletteS3 < -1 || PaletteS3 > 1");
            }
        }

        /// <summary>
        /// No setup happens here; CacheColors reads the settings itself.
        /// </summary>
        protected override void InitializeCache(IFluonConfiguration fc)
        {
        }

        protected override IList<PixelRgbColor> CacheColors()
        {
            PixelRgbColor[] cs = new PixelRgbColor[ActualSize];

            IPaletteConfiguration poc = PX.OverriddenConfiguration;

            double c1 = poc.PaletteS1.Value;
            double c2 = poc.PaletteS2.Value;
            double c3 = poc.PaletteS3.Value;

            // xs runs from 0 at index 0 to 1 at lastIndex; for ActualSize 256, index 51 gives xs =
            // 51 / 255 = 0.2.
            int lastIndex = ActualSize - 1;

            for (int ix = 0; ix <= lastIndex; ++ix)
            {
                double xs = ix / (double)lastIndex;

                // A channel starts at 0 and rises to c when c >= 0, or starts at 1 and falls to 1
                // + c when c is negative; with c = 0.8 and xs 0.5 the channel value is 0.4.
                double c1s = (c1 >= 0 ? 0 : 1) + xs * c1;
                double c2s = (c2 >= 0 ? 0 : 1) + xs * c2;
                double c3s = (c3 >= 0 ? 0 : 1) + xs * c3;

                PixelRgbColor pc = PixelRgbColor.FromRgbScalar(c1s, c2s, c3s);

                cs[ix] = pc;
            }

            return cs;
        }

        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            throw new InvalidOperationException();
        }
    }
}

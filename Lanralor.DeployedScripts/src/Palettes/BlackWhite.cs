/*
 * Palette that fills its color cache straight from PaletteS1, PaletteS2 and PaletteS3, one setting
 * per RGB channel, as a ramp mirrored around the middle. Validate limits each setting to -1..1,
 * InitializeCache does nothing, CacheColors builds the whole table, and ComputeColor throws
 * InvalidOperationException instead of computing a color.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;
using System.Collections.Generic;

namespace Lanralor.DeployedScripts.Palettes
{
    public class BlackWhite : Palette<DummyScriptConfiguration>
    {
        public override int FullSize => 131070;

        public override int QuickSize => 256;

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            IPaletteConfiguration pal = fc.PaletteOverridingConfiguration;

            if ((pal.PaletteS1 < -1) || (pal.PaletteS1 > 1))
            {
                throw new ArgumentException("BlackWhite: PaletteS1 < -1 || PaletteS1 > 1");
            }

            if ((pal.PaletteS2 < -1) || (pal.PaletteS2 > 1))
            {
                throw new ArgumentException("BlackWhite: PaletteS2 < -1 || PaletteS2 > 1");
            }

            if ((pal.PaletteS3 < -1) || (pal.PaletteS3 > 1))
            {
                throw new ArgumentException("BlackWhite: PaletteS3 < -1 || PaletteS3 > 1");
            }
        }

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

            // h is the last index of the first half; for ActualSize 256, h = 127, so indices
            // 0..127 are computed and copied onto 255..128.
            int h = ActualSize / 2 - 1;

            for (int ix = 0; ix <= h; ++ix)
            {
                double xs = ix / (double)h;

                // A non-negative setting ramps the channel up from 0 to c, a negative one down
                // from 1 to 1 + c; e.g. c = -0.5 gives 1 at xs 0 and 0.5 at xs 1, so validated
                // settings keep channels within 0..1.
                double c1s = (c1 >= 0 ? 0 : 1) + xs * c1;
                double c2s = (c2 >= 0 ? 0 : 1) + xs * c2;
                double c3s = (c3 >= 0 ? 0 : 1) + xs * c3;

                PixelRgbColor pc = PixelRgbColor.FromRgbScalar(c1s, c2s, c3s);

                cs[ix] = pc;
                cs[ActualSize - 1 - ix] = pc;
            }

            return cs;
        }

        protected override PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar)
        {
            throw new InvalidOperationException();
        }
    }
}

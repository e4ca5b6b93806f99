using ColorManagement;
using ColorManagement.ColorModels;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using System;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Represents an HCL (Hue-Chroma-Luminance) bitonal palette.
    /// </summary>
    /// <remarks>A bitonal palette is a palette that comprises two different gradients, one below inflection point I and one above.</remarks>
    /// <typeparam name="TScriptConfiguration">Type of the used script configuration.</typeparam>
    public abstract class BitonalHclPalette<TScriptConfiguration> : HclPalette<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Filled by InitializeContext after the base context is set up. ComputeColor reads only
        /// this copy, so it must not run before initialization.
        /// </summary>
        protected BitonalHclPaletteConfiguration CachedConfiguration;

        /// <summary>
        /// 65536 entries, one per 16-bit coordinate; QuickSize gives 256, one per 8-bit coordinate.
        /// </summary>
        public override int          FullSize => 65536; // 16-bit coordinates
        public override int          QuickSize => 256;  // 8-bit coordinates
        protected abstract BitonalHclPaletteConfiguration Configuration { get; }

        protected override void InitializeContext( IFluonConfiguration fc )
        {
            base.InitializeContext( fc );

            CachedConfiguration = Configuration;
        }

        protected override PixelRgbColor ComputeColor( IFluonConfiguration fc, double scalar )
        {
            Hcl hcl = GetSegmentColor( fc, CachedConfiguration, scalar );

            return GetPaletteColor( fc, hcl );
        }

        static Hcl GetSegmentColor( IFluonConfiguration fc, BitonalHclPaletteConfiguration pc, double scalar )
        {
            double inflection = pc.Inflection;
            // A scalar equal to the inflection falls in segment one. With inflection 0.4, a scalar
            // of 0.4 uses hues HA1 to HA2 and 0.41 uses HB1 to HB2. The outer end is passed as 0.0
            // or 1.0.
            bool   isSegmentOne = ( scalar <= inflection );

            if( isSegmentOne )
                return GetSegmentColor( fc, pc, scalar, 0.0, inflection, pc.HA1, pc.HA2, pc.C1, pc.C2, pc.L1, pc.L2 );
            else
                return GetSegmentColor( fc, pc, scalar, 1.0, inflection, pc.HB1, pc.HB2, pc.C1, pc.C2, pc.L1, pc.L2 );
        }
    }
}

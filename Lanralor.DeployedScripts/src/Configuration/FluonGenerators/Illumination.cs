/*
 * Holds the user-set options for a 3D illumination script: which two axes to use, how far apart
 * the extra sample points are, an optional surface perturbation, the light angles and the ambient
 * light floor. Each default lives in a constant that feeds both the DefaultValue attribute and the
 * property initializer, so a new instance and the declared default agree. Validate works out the
 * two axis numbers the script will actually use, checks each one against the domain origin, and
 * rejects a setup where both resolve to the same axis.
 */
using System;
using System.Numerics;
using System.ComponentModel;

using Got.Libraries;

using IPxCtx = Lanralor.Dependz.IPixelContext;
using IFx = Lanralor.Dependz.IFluonContext;
using IFc = Lanralor.Dependz.IFluonConfiguration;

using Lanralor.Dependz.Configuration;
using Lanralor.Dependz;

using Mdn = Got.Libraries.Mdn;

namespace Lanralor.DeployedScripts.Configuration.FluonGenerators
{
    public class Illumination : ScriptConfiguration
    {
        /// <summary>
        /// None turns perturbation off. The other members name the axes, alone or combined, that
        /// the perturbation applies to.
        /// </summary>
        public enum SurfacePerturbation
        {
            None,
            DoubleWhammyX,
            DoubleWhammyY,
            DoubleWhammyZ,
            DoubleWhammyXY,
            DoubleWhammyXZ,
            DoubleWhammyYZ,
            DoubleWhammyXYZ,
        }

        /// <summary>
        /// Used by both the attribute and the initializer of OrbitSeparationFraction, so changing
        /// it here changes both.
        /// </summary>
        public const double OrbitSeparationFractionDef = 0.00001;

        /// <summary>
        /// The four perturbation defaults are grouped so the attributes and initializers below stay
        /// in step.
        /// </summary>
        public const Illumination.SurfacePerturbation PerturbationDef = SurfacePerturbation.None;
        public const TransferFunction PerturbationInnerTransferFunctionDef = TransferFunction.Cos;
        public const TransferFunction PerturbationOuterTransferFunctionDef = TransferFunction.Unchanged;
        public const double PerturbationInnerAnchorDef = 1;

        /// <summary>
        /// The light-angle defaults use the same constant-plus-initializer pattern as the other
        /// options.
        /// </summary>
        public const double HorizontalAngleOfLightDef = 45;
        public const double VerticalAngleOfLightDef = 10;

        public override string ScriptDescription { get => "3D illumination effect"; }


        /// <summary>
        /// The default of 0 means the stratum's own horizontal axis is used, as Validate shows.
        /// </summary>
        [DefaultValueAttribute( 0 )]
        [AutoRenderOnConfigurationChange]
        [Description( "The number of the horizontal axis with which to create the illumination effect. If this is 0 or a negative number, the number of the horizontal axis of the stratum is used instead." )]
        public int AxisNumberForWidth { get; set; }

        /// <summary>
        /// As with the width axis, a value of 0 or less falls back to the stratum's vertical axis.
        /// </summary>
        [DefaultValueAttribute( 0 )]
        [AutoRenderOnConfigurationChange]
        [Description( "The number of the vertical axis with which to create the illumination effect. If this is 0 or a negative number, the number of the vertical axis of the stratum is used instead." )]
        public int AxisNumberForHeight { get; set; }

        [DefaultValueAttribute( OrbitSeparationFractionDef )]
        [AutoRenderOnConfigurationChange]
        [Description( "The orbit separation of each additional point used to create the illumination effect, expressed as a fraction from the distance between the pixels of the stratum." )]
        public double OrbitSeparationFraction { get; set; } = OrbitSeparationFractionDef;

        [DefaultValueAttribute( false )]
        [AutoRenderOnConfigurationChange]
        [Description("If this is true, the smallest distance between pixels is used to compute the orbit separation for both the width and the height of the stratum.")]
        public bool UseSmallestOrbitSeparation { get; set; }

        [DefaultValueAttribute( SurfacePerturbation.None )]
        [AutoRenderOnConfigurationChange]
        [Description( "The perturbation function for the surface." )]
        public SurfacePerturbation Perturbation { get; set; }

        [DefaultValueAttribute( PerturbationInnerAnchorDef )]
        [AutoRenderOnConfigurationChange]
        [Description( "The inner anchor for the surface perturbation." )]
        public double PerturbationInnerAnchor { get; set; } = PerturbationInnerAnchorDef;

        [DefaultValueAttribute( PerturbationInnerTransferFunctionDef )]
        [AutoRenderOnConfigurationChange]
        [Description( "The inner transfer function for the surface perturbation." )]
        public TransferFunction PerturbationInnerTransferFunction { get; set; } = PerturbationInnerTransferFunctionDef;

        [DefaultValueAttribute( PerturbationOuterTransferFunctionDef )]
        [AutoRenderOnConfigurationChange]
        [Description( "The outer transfer function for the surface perturbation." )]
        public TransferFunction PerturbationOuterTransferFunction { get; set; } = PerturbationOuterTransferFunctionDef;

        [DefaultValueAttribute( HorizontalAngleOfLightDef )]
        [AutoRenderOnConfigurationChange]
        [Description("The horizontal angle of the illumination effect. It's not an exact angle, it depends on the algorithm, but does control the horizontal angle.")]
        public double HorizontalAngleOfLight { get; set; } = HorizontalAngleOfLightDef;

        [DefaultValueAttribute( VerticalAngleOfLightDef )]
        [AutoRenderOnConfigurationChange]
        [Description("The vertical angle of the illumination effect.")]
        public double VerticalAngleOfLight { get; set; } = VerticalAngleOfLightDef;

        /// <summary>
        /// The initializer sets true to match the attribute. Without it, a new instance would start
        /// at false despite the declared default.
        /// </summary>
        [DefaultValueAttribute( true )]
        [AutoRenderOnConfigurationChange]
        [Description( "If this is true, the \"AmbientLight\" is used as the minimum amount of light. If this is true, the color fragmentation in very detailed areas is reduced, but clipping may occur. Clipping may be so severe that large parts of the image could be empty / missing." )]
        public bool UseMinimumAmbientLight { get; set; } = true;

        /// <summary>
        /// No initializer is needed because 0.0 is already the default value of a double.
        /// </summary>
        [DefaultValueAttribute( 0.0 )]
        [AutoRenderOnConfigurationChange]
        [Description("The minimum ambient light.")]
        public double AmbientLight { get; set; }

        public override void Validate( IFc fc )
        {
            // The base checks run first, so any failure they report comes before the axis checks.
            base.Validate( fc );

            // Any value of 0 or less falls back to the configuration's stratum axis. For example,
            // AxisNumberForWidth = 0 with stratum width axis 1 gives axisWidth = 1.
            int axisWidth = AxisNumberForWidth > 0 ? AxisNumberForWidth : fc.AxisNumberForStratumWidth;
            int axisHeight = AxisNumberForHeight > 0 ? AxisNumberForHeight : fc.AxisNumberForStratumHeight;

            // Axis numbers count from 1, so 1 is subtracted to get the zero-based Cartesian index.
            // Axis 1 is checked as index 0.
            fc.DomainOrigin.ValidateCartesianIndex( axisWidth - 1 );
            fc.DomainOrigin.ValidateCartesianIndex( axisHeight - 1 );

            // The comparison runs after the fallback. So AxisNumberForWidth = 0 with stratum width
            // axis 1 and AxisNumberForHeight = 1 gives 1 == 1 and throws, even though the two
            // settings differ.
            if( axisWidth == axisHeight )
                throw new ArgumentException( "Illumination: AxisNumberForWidth == AxisNumberForHeight" );
        }
    }
}

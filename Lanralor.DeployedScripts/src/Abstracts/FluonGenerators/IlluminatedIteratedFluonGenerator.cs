// #cfg Illumination
using Got.Libraries;
using DSC = Lanralor.DeployedScripts.Configuration.FluonGenerators.Illumination;

namespace Lanralor.DeployedScripts.DeployedScripts.Abstracts.FluonGenerators
{
    /// <summary>
    /// Shades each pixel by iterating its point plus two neighbours offset along the width and
    /// height axes, then building a surface normal from their reduced values, optionally bending
    /// it, and dotting it with a light direction fixed once per frame. GetGeneratedCodomainContext
    /// reads generationContexts[0], [1] and [2] as the results for x, x1 and x2, so the order
    /// returned by ProvideDomains must be kept.
    /// </summary>
    public abstract class
    IlluminatedIteratedFluonGenerator
        : Dependz.FluonGenerators.IteratedFluonGeneratorWithMultiDomain<
            DSC,
            Dependz.Contexts.DummyCarryState
        >
    {
        /// <summary>
        /// Unit light direction shared by every pixel of a frame; InitializeFrameState sets it and
        /// must run before GetGeneratedCodomainContext, or shading uses a zero vector.
        /// </summary>
        private double LightX;
        private double LightY;
        private double LightZ;

        public
        override
        void
        InitializeFrameState(
            Dependz.IFluonConfiguration fc
        )
        {
            base.InitializeFrameState( fc );
            var angleH = MathLib.DegreesToRadians( SC.HorizontalAngleOfLight );
            var angleV = MathLib.DegreesToRadians( SC.VerticalAngleOfLight );
            // Spherical-to-Cartesian conversion from angles given in degrees, always of unit
            // length; horizontal 0 with vertical 0 gives (1, 0, 0), and vertical 90 points along
            // Z.
            LightX = angleH.Cos() * angleV.Cos();
            LightY = angleH.Sin() * angleV.Cos();
            LightZ = angleV.Sin();
        }

        protected
        override
        Mdn[]
        ProvideDomains(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fc,
            Dependz.IPixelContext px,
            Mdn x
        )
        {
            // Axis numbers are one-based: a positive script value wins, otherwise the frame's
            // stratum axis is used, and AddOnAxis receives the number minus one.
            var axisNumberForWidth = ( SC.AxisNumberForWidth > 0 ? SC.AxisNumberForWidth : fc.AxisNumberForStratumWidth );
            var axisNumberForHeight = ( SC.AxisNumberForHeight > 0 ? SC.AxisNumberForHeight : fc.AxisNumberForStratumHeight );
            // Spacing is either the smallest pixel distance in both directions or the stratum's
            // own width and height distances; DetermineSurface repeats this choice so its z term
            // matches these offsets.
            var pw = ( SC.UseSmallestOrbitSeparation ? px.SmallestDistanceBetweenPixels : px.StratumWidthPixelDistance );
            var ph = ( SC.UseSmallestOrbitSeparation ? px.SmallestDistanceBetweenPixels : px.StratumHeightPixelDistance );
            // With OrbitSeparationFraction 0.5 and pw 0.002, x1 lies 0.001 further along the width
            // axis.
            var x1 = x.AddOnAxis( axisNumberForWidth - 1, SC.OrbitSeparationFraction * pw );
            var x2 = x.AddOnAxis( axisNumberForHeight - 1, SC.OrbitSeparationFraction * ph );
            return
                new[]
                {
                    x,
                    x1,
                    x2,
                };
        }

        protected
        override
        Dependz.IGeneratedCodomainContext
        GetGeneratedCodomainContext(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fc,
            Dependz.IPixelContext px,
            Mdn x,
            Dependz.Contexts.DummyCarryState carryState,
            Dependz.Contexts.GeneratedCodomainContextForMdn[] generationContexts
        )
        {
            DetermineSurface( SC, px, generationContexts, out var sx, out var sy, out var sz );
            // Calls the virtual overload so a subclass can also use fc; by default it forwards to
            // the static switch.
            this.PerturbateSurface( fc, SC, ref sx, ref sy, ref sz );
            var dt = ApplyLight( SC, LightX, LightY, LightZ, sx, sy, sz );
            // Iteration count and escape state come only from the main context at index 0, and the
            // result takes its reduced support; the neighbours affect shading alone.
            var mainContext = generationContexts[ 0 ];
            dt = dt.ReplaceSupport( mainContext.ReducedMdn.Support );
            return
                new Dependz.Contexts.GeneratedCodomainContextForReducedMdn(
                    x,
                    dt,
                    mainContext.RealizedIterations,
                    mainContext.HasEscaped
                );
        }

        protected
        virtual
        void
        PerturbateSurface(
            Dependz.IFluonConfiguration fc,
            DSC sc,
            ref double sx,
            ref double sy,
            ref double sz
        )
        {
            PerturbateSurface( sc, ref sx, ref sy, ref sz );
        }

        protected
        static
        void
        DetermineSurface(
            DSC sc,
            Dependz.IPixelContext px,
            Dependz.Contexts.GeneratedCodomainContextForMdn[] generationContexts,
            out double sx,
            out double sy,
            out double sz
        )
        {
            var ga = generationContexts[ 0 ];
            var g1 = generationContexts[ 1 ];
            var g2 = generationContexts[ 2 ];

            var gr = ga.ReducedMdn.Main;
            var g1r = g1.ReducedMdn.Main;
            var g2r = g2.ReducedMdn.Main;
            // Must match the choice made in ProvideDomains so that w and h equal the offsets
            // actually used for x1 and x2.
            var pw = ( sc.UseSmallestOrbitSeparation ? px.SmallestDistanceBetweenPixels : px.StratumWidthPixelDistance );
            var ph = ( sc.UseSmallestOrbitSeparation ? px.SmallestDistanceBetweenPixels : px.StratumHeightPixelDistance );
            var w
                = sc.OrbitSeparationFraction * pw;
            var h
                = sc.OrbitSeparationFraction * ph;
            var d
                = MathLib.DiagonalReal( w, h );
            // The unnormalized normal is (g1r - gr, g2r - gr, d): equal reduced values give a
            // normal along z, and larger differences tilt it away.
            sx = ( g1r - gr );
            sy = ( g2r - gr );
            sz = d;
            var sn = MathLib.DiagonalReal( sx, sy, sz );
            sx /= sn;
            sy /= sn;
            sz /= sn;
        }

        protected
        static
        void
        PerturbateSurface(
            DSC sc,
            ref double sx,
            ref double sy,
            ref double sz
        )
        {
            // Each case passes the named components through the two-step transform; the vector is
            // not rescaled afterwards, and any unlisted enum value throws
            // InvalidOperationException.
            switch ( sc.Perturbation )
            {
                case DSC.SurfacePerturbation.None:
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyX:
                    sx = PerturbateSurface( sc, sx );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyY:
                    sy = PerturbateSurface( sc, sy );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyZ:
                    sz = PerturbateSurface( sc, sz );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyXY:
                    sx = PerturbateSurface( sc, sx );
                    sy = PerturbateSurface( sc, sy );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyXZ:
                    sx = PerturbateSurface( sc, sx );
                    sz = PerturbateSurface( sc, sz );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyYZ:
                    sy = PerturbateSurface( sc, sy );
                    sz = PerturbateSurface( sc, sz );
                    break;
                case DSC.SurfacePerturbation.DoubleWhammyXYZ:
                    sx = PerturbateSurface( sc, sx );
                    sy = PerturbateSurface( sc, sy );
                    sz = PerturbateSurface( sc, sz );
                    break;
                default:
                    throw
                        new System.InvalidOperationException(
                            $"Unhandled \"{sc.Perturbation}\" surface perturbation."
                        );
            }
        }

        protected
        static
        double
        PerturbateSurface(
            DSC sc,
            double x
        )
        {
            // Applies the step x = outer(anchor - inner(x)) twice; if both transfer functions
            // returned their input unchanged, anchor 1 and x 0.3 would give 0.7 after the first
            // pass and 0.3 after the second.
            x = MathLib.ApplyTransferFunction(
                sc.PerturbationInnerAnchor - MathLib.ApplyTransferFunction( x, sc.PerturbationInnerTransferFunction ),
                sc.PerturbationOuterTransferFunction
                );
            x = MathLib.ApplyTransferFunction(
                sc.PerturbationInnerAnchor - MathLib.ApplyTransferFunction( x, sc.PerturbationInnerTransferFunction ),
                sc.PerturbationOuterTransferFunction
                );
            return x;
        }

        protected
        static
        Dependz.Color.ColorDeterminant
        ApplyLight(
            DSC sc,
            double lx,
            double ly,
            double lz,
            double sx,
            double sy,
            double sz
        )
        {
            // Dot product of light and surface directions; while both have unit length, as before
            // any perturbation, it lies in [-1, 1] and equals 1 when the surface faces the light.
            var dt = ( lx * sx ) + ( ly * sy ) + ( lz * sz );
            if ( sc.UseMinimumAmbientLight )
            {
                // Only with the flag set is dt combined with AmbientLight through MathLib.Highest;
                // otherwise a negative dot product is passed on unchanged.
                dt = MathLib.Highest( dt, sc.AmbientLight );
            }
            return
                new Dependz.Color.ColorDeterminant( dt );
        }
    }
}

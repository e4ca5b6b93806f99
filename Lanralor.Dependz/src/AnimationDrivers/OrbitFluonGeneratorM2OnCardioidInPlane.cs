using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver moves the FluonGenerator M2's coordinates on the cardioid of the Mandelbrot set's main body, scaled by S1 horizontally and S2 vertically, in the plane of two axes that the
    /// subclass fixes. The progress is the angle in turns: a value of 1 is a full orbit.
    /// </summary>
    public abstract class OrbitFluonGeneratorM2OnCardioidInPlane : AnimationDriver<DummyScriptConfiguration>
        {
        protected abstract int Axis1 { get; }

        protected abstract int Axis2 { get; }



        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            ( double x, double y ) = AnimationLib.GetPointOnCardioid( atc, afx );
            fcFrame.FluonGeneratorM2.SetOnAxes( Axis1, x, Axis2, y );
            }

        /// <summary>
        /// This driver changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

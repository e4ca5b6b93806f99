using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver moves the DomainOrigin on the ellipse with horizontal radius S1 and vertical radius S2 around 0, in the plane of two axes that the
    /// subclass fixes. The progress is the angle in turns: a value of 1 is a full orbit.
    /// </summary>
    public abstract class OrbitOriginOnEllipseInPlane : AnimationDriver<DummyScriptConfiguration>
        {
        protected abstract int Axis1 { get; }

        protected abstract int Axis2 { get; }



        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            ( double x, double y ) = AnimationLib.GetPointOnEllipse( atc, afx );
            fcFrame.DomainOrigin.SetOnAxes( Axis1, x, Axis2, y );
            }

        /// <summary>
        /// This driver changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

using System;

using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver rotates the stratum around its middle (the DomainOrigin) in
    /// the plane of two axes that the subclass fixes. The progress is the angle in turns: a value
    /// of 1 is a full rotation, and a positive angle turns Axis1 toward Axis2.
    /// </summary>
    public abstract class RotateStratumAroundMiddleInPlane : AnimationDriver<DummyScriptConfiguration>
        {
        protected abstract int Axis1 { get; }

        protected abstract int Axis2 { get; }



        /// <summary>
        /// The rotation acts on the stratum points; the configuration is left unchanged.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            }

        /// <summary>
        /// Stratum points are relative to the DomainOrigin, which the engine adds afterwards, so
        /// rotating them turns the image around its middle.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            {
            double angle = 2 * Math.PI * AnimationLib.GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );

            return x.RotateInPlanes( Tuple.Create( Axis1, Axis2, angle ) );
            }
        }
    }

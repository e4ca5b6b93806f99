using Newtonsoft.Json;

using Got.Libraries;

using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver changes the ColorRenderer's DomainOrigin on an arbitrary axis. 
    /// The user must provide the class itself (not only an instance), which must contain a parameterless 
    /// constructor:
    /// 
    ///     - ??? () : base()
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// This class is intended to be used when animating the color scheme of an Lanralor's Image.
    /// 
    /// </summary>
    public abstract class TranslateOriginAlongAxis : AnimationDriver<DummyScriptConfiguration>
        {
        /// <summary>
        /// Index of the DomainOrigin axis this driver moves; a subclass fixes it.
        /// </summary>
        protected abstract int AxisIndex { get; }



        /// <summary>
        /// The eased progress value becomes the origin coordinate on that axis, replacing the value
        /// for this frame.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double progress = AnimationLib.GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );
            fcFrame.DomainOrigin.SetOnAxis( AxisIndex, progress );
            }

        /// <summary>
        /// This driver changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

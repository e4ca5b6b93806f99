using Newtonsoft.Json;

using Got.Libraries;

using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver changes the FluonGenerator M1's coordinates on an arbitrary axis. 
    /// The user must provide the class itself (not only an instance), which must contain a parameterless 
    /// constructor:
    /// 
    ///     - ??? () : base()
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// </summary>
    public abstract class TranslateFluonGeneratorM1AlongAxis : AnimationDriver<DummyScriptConfiguration>
        {
        /// <summary>
        /// Index of the M1 axis this driver moves; a subclass fixes it, one axis per class.
        /// </summary>
        protected abstract int AxisIndex { get; }



        /// <summary>
        /// The eased progress value between TargetValueBeginning and TargetValueEnd becomes the M1
        /// coordinate itself, not an offset added to it.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double progress = AnimationLib.GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );
            fcFrame.FluonGeneratorM1.SetOnAxis( AxisIndex, progress );
            }

        /// <summary>
        /// This driver changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

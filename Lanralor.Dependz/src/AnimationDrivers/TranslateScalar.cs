using System;

using Newtonsoft.Json;


using Got.Libraries;


using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver changes the double value that the user must provide the coupon
    /// to access (via some instance state-depending mechanism). The user must provide the 
    /// class itself (not only an instance), which must contain a parameterless constructor:
    /// 
    ///     - ??? () : base()
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// This class is intended to be used when animating a double value such as S1 or S2, or the 
    /// Range of a Color Extractor Shade.
    /// 
    /// </summary>
    public abstract class TranslateScalar<TScriptConfiguration>
                            : AnimationDriver<TScriptConfiguration>
                            where TScriptConfiguration : class, IScriptConfiguration
        {
        /// <summary>
        /// Subclasses decide which scalar receives the progress value; the base class only computes
        /// it.
        /// </summary>
        protected abstract void SetScalar( IFluonContext fx, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, double progress );



        /// <summary>
        /// Progress eases from TargetValueBeginning to TargetValueEnd using the thread's boundaries
        /// acceleration settings, then is passed to SetScalar for this frame.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double progress = AnimationLib.GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );
            SetScalar( fx, fcFrame, atc, progress );
            }

        /// <summary>
        /// This driver changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

using System;

using Newtonsoft.Json;


using Got.Libraries;


using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver implements both zooming the apparent stratum size (Apparent Width 
    /// and Apparent Height), and moving the DomainOrigin, thus providing a unified framework for zooming 
    /// in and out using any of two approaches:
    /// 
    ///  - Using fixed-anchor zooming, in which the zoom factor depends multiplicatively on the current 
    ///    Lanralor's zoom factor. The anchor is determined by the ZoomStratumWidthCartesianAnchor and 
    ///    ZoomStratumHeightCartesianAnchor properties.
    ///    
    ///  - Using variable-anchor zooming, in which the zoom factor depends additively on an ongoing zoom 
    ///    factor that is in the process of being altered by this driver's "zooming in" or "zooming out" 
    ///    decision. This approach pays attention to the current ZoomStratumWidthCartesianAnchor and 
    ///    the current ZoomStratumHeightCartesianAnchor properties (which are not necessarily the same 
    ///    as those that the user determines using the configuration provided to this driver for each 
    ///    thread/frame) in order for the variable anchors to be continuously updated.
    ///    
    /// The user must choose which of these zooming approaches to use, and must provide the class itself 
    /// (not only an instance), which must contain a parameterless constructor:
    /// 
    ///     - ??? () : base()
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// </summary>
    public abstract class ZoomStratumSizeAndOrigin : AnimationDriver<DummyScriptConfiguration>
        {
        /// <summary>
        /// Chooses between the fixed-anchor and variable-anchor zooming described above; it is
        /// passed straight into AnimationLib.
        /// </summary>
        protected abstract bool ZoomWithFixedAnchor { get; }




        /// <summary>
        /// The zoom amount is read from TargetValueEnd alone, so the beginning must be zero.
        /// </summary>
        public override void Validate( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc )
            {
            base.Validate( fc, asc, atc );

            if ( atc.TargetValueBeginning != 0 )
                {
                throw new ArgumentException( $"ZoomStratumSizeAndOrigin: atc.TargetValueBeginning != 0" );
                }

            // Values strictly between -1 and 1 are rejected, so the end is at least 1 in
            // magnitude, e.g. 2 or -2 but not 0.5.
            if ( atc.TargetValueEnd > -1 && atc.TargetValueEnd < 1 )
                {
                throw new ArgumentException( $"ZoomStratumSizeAndOrigin: TargetValueEnd > -1 && TargetValueEnd < 1" );
                }
            }

        /// <summary>
        /// Reads the segment's starting configuration and writes the frame, so each frame's zoom
        /// derives from fcSegment rather than from the previous frame.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            AnimationLib.ZoomStratumSizeAndOrigin(
                fcSegment, fcFrame,
                afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueEnd,
                atc.ZoomStratumWidthCartesianAnchor, atc.ZoomStratumHeightCartesianAnchor,
                ZoomWithFixedAnchor );
            }

        /// <summary>
        /// Zooming acts on size and origin only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

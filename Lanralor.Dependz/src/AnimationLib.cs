using System;

using Got.Libraries;

namespace Lanralor.Dependz
    {
    /// <summary>
    /// Computations shared by the animation drivers.
    /// </summary>
    public static class AnimationLib
        {
        /// <summary>
        /// The value of a thread at a frame of its segment: it goes from beginning at the first
        /// frame to end at the last one, the frame position eased by the boundaries acceleration.
        /// For 5 frames from 0 to 1 without acceleration, frame 2 gives 0.5. A segment of a single
        /// frame stays at beginning.
        /// </summary>
        public static double GetProgress( int frameCount, int frameIndex, double beginning, double end, BoundariesAccelerationMode boundariesAccelerationMode, double boundariesAcceleration )
            {
            double unitaryProgress = GetUnitaryProgress( frameCount, frameIndex ).ScaleUnitaryAcceleration( boundariesAccelerationMode, boundariesAcceleration );

            return beginning + ( end - beginning ) * unitaryProgress;
            }

        /// <summary>
        /// Zooms the frame's stratum by |targetEnd| over the segment, in when targetEnd is positive
        /// and out when it is negative. The zoom is geometric, so every frame scales the stratum by
        /// the same factor: zooming in by 4 over 3 frames gives the sizes 1, 1/2 and 1/4 of the
        /// segment's. The stratum height scales too when it is set (not derived from the aspect
        /// ratio).
        /// With a fixed anchor the point (widthAnchor, heightAnchor) keeps its place in the image
        /// while the origin closes in on it (or moves away when zooming out). Otherwise the anchor
        /// moves toward the centre of the image and reaches it at the last frame, where the origin
        /// equals the anchor.
        /// </summary>
        public static void ZoomStratumSizeAndOrigin( IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, int frameCount, int frameIndex, double targetEnd, double widthAnchor, double heightAnchor, bool zoomWithFixedAnchor )
            {
            double unitaryProgress = GetUnitaryProgress( frameCount, frameIndex );
            double zoom = Math.Pow( Math.Abs( targetEnd ), unitaryProgress );
            double scale = targetEnd >= 0 ? 1 / zoom : zoom;

            fcFrame.StratumWidth = fcSegment.StratumWidth * scale;

            if ( fcSegment.StratumHeight > 0 )
                {
                fcFrame.StratumHeight = fcSegment.StratumHeight * scale;
                }

            // The anchor's offset from the origin shrinks with the stratum (so the anchor stays in
            // place on screen) and, with a moving anchor, also fades out linearly.
            double offsetScale = zoomWithFixedAnchor ? scale : scale * ( 1 - unitaryProgress );
            int widthAxis = fcFrame.AxisIndexForStratumWidth;
            int heightAxis = fcFrame.AxisIndexForStratumHeight;
            double originWidth = widthAnchor - ( widthAnchor - fcSegment.DomainOrigin[ widthAxis ] ) * offsetScale;
            double originHeight = heightAnchor - ( heightAnchor - fcSegment.DomainOrigin[ heightAxis ] ) * offsetScale;

            fcFrame.DomainOrigin.SetOnAxes( widthAxis, originWidth, heightAxis, originHeight );
            }

        /// <summary>
        /// The point of an orbit on the ellipse with horizontal radius S1 and vertical radius S2
        /// around 0; a progress of 1 is a full turn, starting at (S1, 0).
        /// </summary>
        internal static (double, double) GetPointOnEllipse( IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double angle = 2 * Math.PI * GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );

            return ( atc.S1 * Math.Cos( angle ), atc.S2 * Math.Sin( angle ) );
            }

        /// <summary>
        /// The point of an orbit on the cardioid e^(ia)/2 - e^(2ia)/4 (the border of the
        /// Mandelbrot set's main cardioid), scaled by S1 horizontally and by S2 vertically; a
        /// progress of 1 is a full turn, starting at the cusp (S1 / 4, 0).
        /// </summary>
        internal static (double, double) GetPointOnCardioid( IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double angle = 2 * Math.PI * GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );

            return ( atc.S1 * ( Math.Cos( angle ) / 2 - Math.Cos( 2 * angle ) / 4 ), atc.S2 * ( Math.Sin( angle ) / 2 - Math.Sin( 2 * angle ) / 4 ) );
            }

        /// <summary>
        /// The frame's position in its segment, from 0 at the first frame to 1 at the last.
        /// </summary>
        private static double GetUnitaryProgress( int frameCount, int frameIndex )
            => frameCount > 1 ? (double)frameIndex / ( frameCount - 1 ) : 0;
        }
    }

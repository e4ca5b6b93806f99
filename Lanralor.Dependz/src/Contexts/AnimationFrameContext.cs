/*
 * Holds, read-only, one frame's position within its animation segment and the stratum size it
 * uses; the drivers read these to compute eased progress and scan-row spacing.
 */
namespace Lanralor.Dependz.Contexts
{
    public class AnimationFrameContext : IAnimationFrameContext
    {
        public int SegmentFrameCount { get; }

        /// <summary>
        /// AnimationLib maps index 0 to the segment's beginning value and SegmentFrameCount - 1 to
        /// its end.
        /// </summary>
        public int SegmentFrameIndex { get; }

        public double StratumWidth { get; }

        public double StratumHeight { get; }

        public AnimationFrameContext( int segmentFrameCount, int segmentFrameIndex, double stratumWidth, double stratumHeight )
        {
            SegmentFrameCount = segmentFrameCount;
            SegmentFrameIndex = segmentFrameIndex;
            StratumWidth = stratumWidth;
            StratumHeight = stratumHeight;
        }
    }
}

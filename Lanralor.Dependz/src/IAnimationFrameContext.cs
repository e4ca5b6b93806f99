/*
 * Gives the frame index and count within a segment, which drivers pass to
 * AnimationLib.GetProgress, plus the stratum dimensions.
 */
namespace Lanralor.Dependz
    {
    public interface IAnimationFrameContext
        {
        int SegmentFrameCount { get; }

        int SegmentFrameIndex { get; }

        double StratumWidth { get; }

        double StratumHeight { get; }
        }
    }

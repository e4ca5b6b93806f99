/*
 * Settings of one animation segment: its frame count, reverse and highlight frame options, and its
 * thread list. It also offers cloning, validation against an iteration limit, and frame-count
 * queries.
 */
using Got.Libraries;

using Newtonsoft.Json;




namespace Lanralor.Dependz
    {
    public interface IAnimationSegmentConfiguration
        {
        /// <summary>
        /// TranslateInteger requires at least 2, and requires its targets to differ by (FrameCount
        /// - 1) * IntegerProgressStep; for example, 5 frames with step 3 need a difference of 12.
        /// </summary>
        int FrameCount { get; set; }

        bool IncludeReverseFrames { get; set; }

        int HighlightsFrameIndexStart { get; set; }

        int HighlightsFrameIndexEnd { get; set; }

        int HighlightsFrameIndexStride { get; set; }

        IAnimationThreadConfigurationList Threads { get; set; }

        IAnimationSegmentConfiguration Clone();

        void FillToCapacity( int capacity );

        void Validate( int maximumIterations );

        bool HasAnimation();

        int  GetFrameCount( bool reduceAnimationFrames );

        bool ShouldSaveHighlightFrame( int segmentFrameIndex );
        }
    }

/*
 * Tests segment frame counting, highlight frame selection, rejection of an out-of-range highlight
 * end, and cloning of a segment list. For the global count, the Segment helper builds one-thread
 * segments that pair a thread with either an idle driver or none. This lets the count tell
 * animated segments from the others.
 */
using Lanralor.Dependz;
using Lanralor.Processing;

namespace Lanralor.Tests;

public class AnimationSegmentConfigurationTests
{
    [Theory]
    [InlineData(100, false, 100)]
    [InlineData(100, true, 5)]
    [InlineData(30, true, 2)]
    [InlineData(1, true, 1)]
    public void ReducedFramesKeepOneFrameInTwentyButAtLeastTwo(int frameCount, bool reduce, int expectedFrameCount)
    {
        var segment = new AnimationSegmentConfiguration { FrameCount = frameCount };

        // With reduction, 100 frames keep 100 / 20 = 5 and 30 frames keep 2, while a single frame
        // stays at 1. Without reduction the count is unchanged.
        Assert.Equal(expectedFrameCount, segment.GetFrameCount(reduce));
    }

    [Fact]
    public void GlobalFrameCountCountsReverseFramesAndSkipsSegmentsWithoutAnimation()
    {
        var segments = new[] { (100, true, true), (40, false, true), (60, false, false) }.Select(x => Segment(x.Item1, x.Item2, x.Item3)).ToList();

        // The third segment has no driver and is skipped, leaving 100 + 40 = 140. The second value
        // adds the first segment's reverse frames: 140 + 100 = 240. Reduced, the counts are 5 + 2
        // = 7 and 7 + 5 = 12.
        Assert.Equal((140, 240), AnimationSegmentConfiguration.GetGlobalFrameCountForAnimation(segments, false));
        Assert.Equal((7, 12), AnimationSegmentConfiguration.GetGlobalFrameCountForAnimation(segments, true));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(5, false)]
    [InlineData(7, true)]
    [InlineData(11, true)]
    [InlineData(13, false)]
    public void HighlightFramesFollowTheStrideWithinTheRange(int segmentFrameIndex, bool expected)
    {
        // Start 3, end 12 and stride 4 select frames 3, 7 and 11. Frame 5 is off the stride and 13
        // is past the end.
        var segment = new AnimationSegmentConfiguration { HighlightsFrameIndexStart = 3, HighlightsFrameIndexEnd = 12, HighlightsFrameIndexStride = 4 };

        Assert.Equal(expected, segment.ShouldSaveHighlightFrame(segmentFrameIndex));
    }

    [Fact]
    public void HighlightRangeBeyondTheFramesIsRejected()
    {
        var segment = new AnimationSegmentConfiguration { FrameCount = 10, HighlightsFrameIndexEnd = 10 };

        // Ten frames run from index 0 to 9, so a highlight end of 10 is beyond them and Validate
        // throws.
        Assert.Throws<ArgumentException>(() => segment.Validate(100));
    }

    [Fact]
    public void CloneKeepsThreadIdentitiesButSharesNoThread()
    {
        var list = new AnimationSegmentConfigurationList();
        list.FillToCapacity(2, 3);

        var clone = list.Clone();
        // Only the clone's thread is renamed. The original's name must stay empty while its Guid
        // still matches the clone's, so threads are copied with their identity but not shared.
        clone[0].Threads[0].AnimationDriverName = "Changed";

        Assert.Equal((2, 3), (clone.Count, clone[1].Threads.Count));
        Assert.Equal(list[0].Threads[0].Guid, clone[0].Threads[0].Guid);
        Assert.Equal("", list[0].Threads[0].AnimationDriverName);
    }

    /// <summary>
    /// The animated case names a driver and wraps an IdleAnimationDriver. The other case has an
    /// empty name and a null driver.
    /// </summary>
    private static IAnimationDriversForSegment Segment(int frameCount, bool includeReverseFrames, bool animated)
    {
        var configuration = new AnimationSegmentConfiguration { FrameCount = frameCount, IncludeReverseFrames = includeReverseFrames };
        configuration.FillToCapacity(1);
        configuration.Threads[0].AnimationDriverName = animated ? "TranslateFluonGeneratorS1" : "";
        return new AnimationDriversForSegment(configuration, new List<IAnimationDriverForThread> { new AnimationDriverForThread(configuration.Threads[0], animated ? new IdleAnimationDriver() : null) });
    }
}

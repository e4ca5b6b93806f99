/*
 * Settings for rendering only part of an animation, limited to one segment and a frame range,
 * validated against the frame counts per segment.
 */
using Got.Libraries;

namespace Lanralor.Dependz;

public interface IPartialAnimationConfiguration {

    bool GeneratePartial { get; set; }
    int OnlySegmentNumber { get; set; }
    int FromFrameNumber { get; set; }
    int ToFrameNumber { get; set; }

    IPartialAnimationConfiguration Clone();
    void Validate(int[] frameCountSegments);
}

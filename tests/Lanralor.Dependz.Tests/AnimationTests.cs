/*
 * Tests three animation helpers: eased frame progress between a beginning and an end value, an
 * orbit driver that moves the domain origin on an ellipse in two chosen axes, and the zoom of
 * stratum width and origin around an anchor. Configurations are dictionary-backed fakes. Each test
 * sets only the values the code under test reads and then checks what it writes back.
 */
using Got.Libraries;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Contexts;

namespace Lanralor.Dependz.Tests;

public class AnimationTests
{
    /// <summary>
    /// Orbits in the plane of axes 0 and 2, so axis 1 must keep its starting value of 9.
    /// </summary>
    private class OrbitXZ : OrbitOriginOnEllipseInPlane
    {
        protected override int Axis1 => 0;
        protected override int Axis2 => 2;
    }

    [Theory]
    [InlineData(5, 0, BoundariesAccelerationMode.None, 0, 10)]
    [InlineData(5, 4, BoundariesAccelerationMode.BeginningEnd, 0.5, 20)]
    [InlineData(5, 2, BoundariesAccelerationMode.None, 0, 15)]
    [InlineData(5, 1, BoundariesAccelerationMode.Beginning, 0.5, 15)]
    [InlineData(1, 0, BoundariesAccelerationMode.None, 0, 10)]
    public void ProgressGoesFromBeginningToEndEasedByTheAcceleration(int frameCount, int frameIndex, BoundariesAccelerationMode mode, double acceleration, double expected)
    {
        // Without acceleration, frame 2 of 5 lies halfway (15 between 10 and 20), and a single
        // frame gives the beginning value. With acceleration 0.5, frame 4 of 5 in BeginningEnd
        // mode reaches the end, 20, and frame 1 in Beginning mode reaches 15. Results are compared
        // to 9 decimals.
        Assert.Equal(expected, AnimationLib.GetProgress(frameCount, frameIndex, 10, 20, mode, acceleration), 9);
    }

    [Fact]
    public void OrbitMovesTheOriginOnItsPlaneOnly()
    {
        var atc = Fake<IAnimationThreadConfiguration>.Create(new() { ["TargetValueEnd"] = 1.0, ["S1"] = 2.0, ["S2"] = 3.0 });
        var fcFrame = Fake<IFluonConfiguration>.Create(new() { ["DomainOrigin"] = new Mdn(new[] { 9.0, 9.0, 9.0 }) });

        // Frame 1 of 5 is a quarter turn: (S1 cos 90°, S2 sin 90°).
        new OrbitXZ().AffectFluonConfigurationOfFrame(null, null, fcFrame, atc, new AnimationFrameContext(5, 1, 4, 3));

        // The origin starts at 9 on every axis. The asserted 0 and 3 show that the orbited axes
        // are replaced by the point on the ellipse rather than offset from 9.
        Assert.Equal(new[] { 0, 9, 3.0 }, fcFrame.DomainOrigin.Cartesians.Select(c => Math.Round(c, 9)));
    }

    // Zooming in by 4 over 3 frames halves the width at each frame; the fixed anchor 1 stays put
    // on screen, the moving one reaches the middle at the last frame.
    [Theory]
    [InlineData(4, 1, true, 2, 0.5)]
    [InlineData(4, 2, true, 1, 0.75)]
    [InlineData(4, 2, false, 1, 1)]
    [InlineData(-4, 2, true, 16, -3)]
    public void ZoomScalesTheStratumAroundTheAnchor(double targetEnd, int frameIndex, bool fixedAnchor, double width, double origin)
    {
        // The frame gets a copy of the dictionary and its own origin object, so the zoom's writes
        // to the frame cannot change the segment values it reads.
        var values = new Dictionary<string, object> { ["StratumWidth"] = 4.0, ["AxisIndexForStratumHeight"] = 1, ["DomainOrigin"] = new Mdn(new[] { 0.0, 0.0 }) };
        var fcSegment = Fake<IFluonConfiguration>.Create(values);
        var fcFrame = Fake<IFluonConfiguration>.Create(new(values) { ["DomainOrigin"] = new Mdn(new[] { 0.0, 0.0 }) });

        AnimationLib.ZoomStratumSizeAndOrigin(fcSegment, fcFrame, 3, frameIndex, targetEnd, 1, 0, fixedAnchor);

        // A negative target zooms out: at frame 2 of the same three-frame run the width grows from
        // 4 to 16 instead of shrinking to 1, and the moving anchor puts the origin at -3.
        Assert.Equal((width, origin), (Math.Round(fcFrame.StratumWidth, 9), Math.Round(fcFrame.DomainOrigin[0], 9)));
    }
}

/*
 * Tests the iteration loop of a single-domain generator using three small parts: a step that
 * doubles the codomain, an escaper that stops once the radius reaches 2, and a reducer. The
 * reducer sums the escape values and keeps the previous codomain's first coordinate as support.
 * The result records whether the orbit escaped, how many iterations ran, the last codomain and the
 * reduced value. A second test compares the two radius-folding operations of Mdn.
 */
using Got.Libraries;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;

namespace Lanralor.Dependz.Tests;

public class IteratedFluonGeneratorTests
{
    private class Doubling : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        /// <summary>
        /// Each iteration returns y + y, so a start of 0.6 runs through 1.2 and 2.4.
        /// </summary>
        protected override Mdn ProcessCodomainIteration(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, ref DummyCarryState carryState) => y + y;
    }

    private class RadiusEscaper : MdnEscaper<DummyScriptConfiguration>
    {
        public override bool HasEscaped(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double evp, int ri, out double ev)
        {
            // The escape value is the radius. It reaches the reducer's sum on the escaping
            // iteration too, as the expected 3.6 = 1.2 + 2.4 shows.
            ev = y.RadiusA;
            return ev >= 2;
        }
    }

    private class EvSum : MdnReducer<DummyScriptConfiguration>
    {
        public override ColorDeterminant Accumulate(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri) => a.Add(ev);
        /// <summary>
        /// The support becomes yp[0], the codomain one step before the last: 1.2 when 2.4 escapes.
        /// </summary>
        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped) => a.ReplaceSupport(yp[0]);
    }

    // Orbits of 0.6: 1.2, 2.4 (escapes); of 3: 6 (escapes).
    [Theory]
    [InlineData(0.6, 10, false, true, 2, 2.4, 3.6, 1.2)]
    [InlineData(0.6, 1, false, false, 1, 1.2, 1.2, 0.6)]
    [InlineData(3, 10, false, true, 1, 6, 6, 3)]
    [InlineData(3, 10, true, true, 0, 3, 0, 3)]
    public void OrbitRunsUntilEscapeOrMaximumAndHandsOnTheReducedValue(double x0, int maximumIterations, bool escapeInitial, bool escaped, int iterations, double last, double main, double previous)
    {
        var fx = Fake<IFluonContext>.Create(new() { ["MdnEscaper"] = new RadiusEscaper(), ["MdnReducer"] = new EvSum() });
        var fc = Fake<IFluonConfiguration>.Create(new() { ["MaximumIterations"] = maximumIterations, ["AlsoApplyMdnEscaperOnInitialCodomain"] = escapeInitial });

        var result = (GeneratedCodomainContextForMdn)new Doubling().Compute(fx, fc, new PixelContext(1, 1, 1, 1, 0, 0), new Mdn(new[] { x0, 0 }));

        // Traced per row: 0.6 escapes at iteration 2, with sum 3.6. Capped at 1 iteration, it
        // stops unescaped at 1.2 with sum 1.2. A start of 3 escapes at once to 6. With the escaper
        // also applied to the initial codomain, 3 already has radius 3, so no iteration runs, the
        // sum stays 0, and both codomain and support stay 3.
        Assert.Equal((escaped, iterations), (result.HasEscaped, result.RealizedIterations));
        Assert.Equal(last, result.Codomain[0], 9);
        Assert.Equal(main, result.ReducedMdn.Main, 9);
        Assert.Equal(previous, result.ReducedMdn.Support, 9);
    }

    // A step may fold its orbit with PhiAlways(1): radius 0.5 maps to 1 / 1.5, where PhiOutside keeps it.
    [Fact]
    public void PhiAlwaysFoldsTheRadiusInsideTheLimitToo()
    {
        var y = new Mdn(new[] { 0.5, 0 });

        Assert.Equal((1 / 1.5, 0.5), (y.PhiAlways(1).Radius, y.PhiOutside(1).Radius));
    }
}

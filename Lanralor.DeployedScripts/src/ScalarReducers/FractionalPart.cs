/*
 * Scalar reducer that scales the main value by ScalarReducerS1, adds ScalarReducerS2, and passes
 * the sum to MathLib.FractionalPart, using the MirrorWhenReducedColorFrequencyAndOffset setting as
 * its mirror flag.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class FractionalPart : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "(a * s1 + s2).FractionalPart( mirror )";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            bool mirror = fc.MirrorWhenReducedColorFrequencyAndOffset;

            return a.Replace(MathLib.FractionalPart(a.Main * fc.ScalarReducerS1 + fc.ScalarReducerS2, mirror));
        }
    }
}

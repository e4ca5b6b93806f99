/*
 * Scalar reducer that scales the main value by ScalarReducerS1, adds ScalarReducerS2, and takes
 * MathLib.Cos; e.g. main 0.5, s1 2, s2 0 gives cos(1).
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class Cos : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "(a * s1 + s2).Cos";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.Cos(a.Main * fc.ScalarReducerS1 + fc.ScalarReducerS2));
        }
    }
}

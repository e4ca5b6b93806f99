/*
 * Scalar reducer that passes MathLib.Abs of the determinant's main value to a.Replace, using no
 * configuration settings.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class Abs : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "|a|";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.Abs(a.Main));
        }
    }
}

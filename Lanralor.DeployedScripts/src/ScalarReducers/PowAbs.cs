/*
 * Scalar reducer that passes the main value to MathLib.PowA with ScalarReducerS1 as the exponent;
 * there is no Validate override, so this class accepts any exponent.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class PowAbs : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a ^ s1";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.PowA(a.Main, fc.ScalarReducerS1));
        }
    }
}

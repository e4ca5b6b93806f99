/*
 * Scalar reducer that passes the main value to MathLib.PowS with ScalarReducerS1 as the exponent;
 * there is no Validate override, so this class accepts any exponent.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class PowSigned : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a.PowS( s1 )";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.PowS(a.Main, fc.ScalarReducerS1));
        }
    }
}

/*
 * Scalar reducer that passes the main value and the limit ScalarReducerS1 to MathLib.PhiAlways,
 * once Validate has rejected a zero limit.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class PhiAlways : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a.PhiAlways( s1 ); PhiAlways = a >= 0 ? (s1 ^ 2 / (a + |s1|)) : (s1 ^ 2 / (a - |s1|))";

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            // After the base checks, a limit that MathLib.IsZeroWithinEps counts as zero at
            // MathLib.EqualityPrecision is refused with ArgumentException.
            if (MathLib.IsZeroWithinEps(fc.ScalarReducerS1, MathLib.EqualityPrecision))
            {
                throw new ArgumentException("PhiAlways: Limit == 0");
            }
        }

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.PhiAlways(a.Main, fc.ScalarReducerS1));
        }
    }
}

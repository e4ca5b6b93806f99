/*
 * Scalar reducer that passes the main value and the limit ScalarReducerS1 to MathLib.PhiOutside,
 * once Validate has rejected a zero limit.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class PhiOutside : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a.PhiOutside( s1 ); PhiOutside = |x| <= s1 ? (x) : (s1 ^ 2 / x)";

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            // After the base checks, a limit that MathLib.IsZeroWithinEps counts as zero at
            // MathLib.EqualityPrecision is refused with ArgumentException.
            if (MathLib.IsZeroWithinEps(fc.ScalarReducerS1, MathLib.EqualityPrecision))
            {
                throw new ArgumentException("PhiOutside: Limit == 0");
            }
        }

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.PhiOutside(a.Main, fc.ScalarReducerS1));
        }
    }
}

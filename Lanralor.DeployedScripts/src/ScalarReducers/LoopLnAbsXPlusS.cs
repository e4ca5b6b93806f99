/*
 * Scalar reducer that adds ScalarReducerS2 to the absolute main value and passes the sum, with an
 * integer count from ScalarReducerS1, to MathLib.LoopLnA.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class LoopLnAbsXPlusS : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "(s2 + |a|).LoopLnA( s1 )";

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            // Only positive whole counts pass, since Reduce casts ScalarReducerS1 to int.
            if ((fc.ScalarReducerS1 <= 0) || (!MathLib.IsInteger(fc.ScalarReducerS1)))
            {
                throw new ArgumentException("LoopLnAbsXPlusS: ScalarReducerS1 <= 0 || !IsInteger( ScalarReducerS1 )");
            }
        }

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            int n = (int)fc.ScalarReducerS1;
            double s2 = fc.ScalarReducerS2;

            // E.g. main -2 and s2 1 give MathLib.LoopLnA(3, n), because the sign of the main value
            // is dropped before the shift.
            return a.Replace(MathLib.LoopLnA(s2 + MathLib.Abs(a.Main), n));
        }
    }
}

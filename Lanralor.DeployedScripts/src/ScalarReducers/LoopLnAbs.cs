/*
 * Scalar reducer that passes the main value, with a loop count n taken from ScalarReducerS1, to
 * MathLib.LoopLnA.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class LoopLnAbs : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "|a|.LoopLn( s1 )";

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            // Reduce casts ScalarReducerS1 to int, so only positive whole values pass here: 3 is
            // accepted, while 0, -1 or 2.5 throw ArgumentException.
            if ((fc.ScalarReducerS1 <= 0) || (!MathLib.IsInteger(fc.ScalarReducerS1)))
            {
                throw new ArgumentException("LoopLnAbs: ScalarReducerS1 <= 0 || !IsInteger( ScalarReducerS1 )");
            }
        }

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            int n = (int)fc.ScalarReducerS1;

            return a.Replace(MathLib.LoopLnA(a.Main, n));
        }
    }
}

/*
 * Scalar reducer that hands the main value and an integer count taken from ScalarReducerS1 to
 * MathLib.LoopLnAbsXPlus1, once Validate has checked that count.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class LoopLnAbsXPlus1 : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a.LoopLnAbsXPlus1( s1 ); LoopLnAbsXPlus1 = ((1 + |x|).Ln).Loop( s1 )";

        public override void Validate(IFluonConfiguration fc)
        {
            base.Validate(fc);

            // The count must be a positive whole number because Reduce casts it to int; e.g. 2
            // passes, while 0 or 1.5 throw ArgumentException.
            if ((fc.ScalarReducerS1 <= 0) || (!MathLib.IsInteger(fc.ScalarReducerS1)))
            {
                throw new ArgumentException("LoopLnAbsXPlus1: ScalarReducerS1 <= 0 || !IsInteger( ScalarReducerS1 )");
            }
        }

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            int n = (int)fc.ScalarReducerS1;

            return a.Replace(MathLib.LoopLnAbsXPlus1(a.Main, n));
        }
    }
}

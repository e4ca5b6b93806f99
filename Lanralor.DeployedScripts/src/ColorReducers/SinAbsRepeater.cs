/*
 * A repeating reducer that maps x to the absolute sine of Pi2·x·S1 + S2, where S1 scales how fast
 * it repeats and S2 shifts the phase.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.ColorReducers;
using Lanralor.Dependz.Configuration;
using Got.Libraries;

namespace Lanralor.DeployedScripts.ColorReducers
{
    public class SinAbsRepeater : RepeatedColorReducer<DummyScriptConfiguration>
    {
        public override string Description => "(2 * pi * rs * s1 + s2).Sin.Abs";

        protected override double ApplyUnitaryRepeater(IFluonContext fx, IFluonConfiguration fc, IColorReducerConfiguration crp, double x)
        {
            // Abs folds the sine's range of -1 to 1 into 0 to 1.
            return MathLib.Abs(MathLib.Sin(MathLib.Pi2 * x * crp.S1 + crp.S2));
        }
    }
}

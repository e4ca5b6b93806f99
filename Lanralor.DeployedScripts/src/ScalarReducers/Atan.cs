/*
 * Scalar reducer that passes MathLib.Atan of the main value, divided by MathLib.Pi1_2, to
 * a.Replace, taking no settings from the configuration.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Got.Libraries;
using System;

namespace Lanralor.DeployedScripts.ScalarReducers
{
    public class Atan : ScalarReducer<DummyScriptConfiguration>
    {
        public override string Description => "a.Atan * 2 / pi";

        public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        {
            return a.Replace(MathLib.Atan(a.Main) / MathLib.Pi1_2);
        }
    }
}

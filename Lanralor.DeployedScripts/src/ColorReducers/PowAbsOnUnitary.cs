/*
 * Raises the value to S1 through MathLib.PowA, and that is this reducer's only own step. The
 * NonLinearOnUnitaryColorReducer base does validation and decides how values reach
 * ApplyNonLinearUnitary.
 */
using System;
using Got.Libraries;
using System.Collections.Concurrent;
using System.Numerics;

using IPxCtx = Lanralor.Dependz.IPixelContext;
using IFx = Lanralor.Dependz.IFluonContext;
using IFc = Lanralor.Dependz.IFluonConfiguration;
using ICrp = Lanralor.Dependz.IColorReducerConfiguration;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.ColorReducers;

namespace Lanralor.DeployedScripts.ColorReducers
{
    public class PowAbsOnUnitary : NonLinearOnUnitaryColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs ^ s1"; }

        protected override double ApplyNonLinearUnitary( IFx fx, IFc fc, ICrp crp, double x )
        {
            // S1 is not checked by this class, so only the base Validate limits it.
            return MathLib.PowA( x, crp.S1 );
        }
    }
}

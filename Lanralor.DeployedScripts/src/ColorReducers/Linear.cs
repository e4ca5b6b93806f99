/*
 * Passes the reducer input through unchanged; it is the identity reducer, whose Description is
 * just rs.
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
    public class Linear : ColorReducer< DummyScriptConfiguration >
    {
        public override string Description { get => "rs"; }

        /// <summary>
        /// Reports false, because nothing here rescales the input, so it must already be a unit
        /// value.
        /// </summary>
        public override bool SupportsSupraunitaryInputValues { get => false; }

        public override double ReduceToUnitary( IFx fx, IFc fc, IPxCtx px, ICrp crp, double x )
        {
            return x;
        }
    }
}

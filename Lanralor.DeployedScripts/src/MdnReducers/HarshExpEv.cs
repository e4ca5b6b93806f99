/*
 * Turns each iteration into a fraction computed only from the escape value ev. It ignores the
 * other context arguments and reads no configuration or state.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshExpEv : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description => $"(-ev).Exp";

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Negating first means Exp receives -ev, so ev = 2 passes -2.
         return ( -ev ).Exp();
      }
   }
}

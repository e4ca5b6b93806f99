/*
 * Supplies the raw escape value ev as the iteration fraction to the FractionalIterations base,
 * which decides how that fraction is used.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.MdnReducers;
using Got.Libraries;

namespace Lanralor.DeployedScripts.MdnReducers
{
   public class HarshEv : FractionalIterations<DummyScriptConfiguration>
   {
      public override string Description => $"ev";

      protected override double IterationFraction( IFluonContext fx , IFluonConfiguration fc , IPixelContext px , Mdn x , Mdn y , Mdn yp , double ev , double evp , ColorDeterminant a , int ri , bool hasEscaped )
      {
         // Every other input, including the escape flag, is ignored.
         return ev;
      }
   }
}

/*
 * Flags escape once y.RadiusSqr reaches the escape threshold and reports that value through ev;
 * the other inputs are ignored.
 */
namespace Lanralor.DeployedScripts.MdnEscapers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class RadiusSqr: Lanralor.Dependz.MdnEscaper <Configuration>
{
   public override string Description
   {
      get { return "ev >= et; ev = y.r ^ 2"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      if ( fc.EscapeThreshold <= 0 )
         throw new System.ArgumentException( "RadiusSqr: EscapeThreshold <= 0" );
   }
   
   public override bool HasEscaped (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double evp, int ri, out double ev )
   {
      // No root is taken, so the threshold is compared on the same scale as RadiusSqr itself.
      ev = y.RadiusSqr;
      
      // The check is inclusive: ev equal to the threshold counts as escaped.
      return ev >= fc.EscapeThreshold;
   }
}

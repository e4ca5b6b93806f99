/*
 * Flags escape once y.RadiusA reaches the escape threshold and reports that radius through ev; x,
 * yp, evp and ri are not read.
 */
namespace Lanralor.DeployedScripts.MdnEscapers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class RadiusAbs: Lanralor.Dependz.MdnEscaper <Configuration>
{
   public override string Description
   {
      get { return "ev >= et; ev = y.r"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      // After the base checks, a threshold of zero or below is refused before any iteration runs.
      if ( fc.EscapeThreshold <= 0 )
         throw new System.ArgumentException( "RadiusAbs: EscapeThreshold <= 0" );
   }
   
   public override bool HasEscaped (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double evp, int ri, out double ev )
   {
      ev = y.RadiusA;
      
      // With threshold 4, a radius of 4 escapes and 3.9 does not.
      return ev >= fc.EscapeThreshold;
   }
}

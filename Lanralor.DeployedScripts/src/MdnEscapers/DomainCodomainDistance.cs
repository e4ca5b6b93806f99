/*
 * Flags escape when the distance from domain point x to codomain point y reaches the configured
 * threshold; Validate adds a positive-threshold check after the base checks.
 */
namespace Lanralor.DeployedScripts.MdnEscapers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class DomainCodomainDistance: Lanralor.Dependz.MdnEscaper <Configuration>
{
   public override string Description
   {
      get { return "ev >= et; ev = x.Distance( y )"; }
   }
   
   public override void Validate ( Lanralor.Dependz.IFluonConfiguration fc )
   {
      base.Validate( fc );
      
      if ( fc.EscapeThreshold <= 0 )
         throw new System.ArgumentException( "DomainCodomainDistance: EscapeThreshold <= 0" );
   }
   
   public override bool HasEscaped (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double evp, int ri, out double ev )
   {
      ev = x.Distance( y );
      
      // The check is inclusive: with threshold 2, a distance of exactly 2 escapes. ev carries the
      // distance whether or not escape occurs.
      return ev >= fc.EscapeThreshold;
   }
}

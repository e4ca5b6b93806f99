/*
 * Sets the reduced value to the distance from the configured domain origin to y. It goes through
 * a.Replace, so the result is derived from the incoming determinant rather than built new. The
 * iteration values are not read.
 */
namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class OriginCodomainDistance: Lanralor.Dependz.MdnReducer <Configuration>
{
   public override string Description
   {
      get { return "DomainOrigin.Distance( y )"; }
   }
   
   public override Dependz.Color.ColorDeterminant Reduce (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri, bool hasEscaped )
   {
      return a.Replace( fc.DomainOrigin.Distance( y ) );
   }
}

/*
 * Replaces the reduced value in a with y.ra. The iteration values, the escape flag and the other
 * points are ignored, so the result depends only on y and a.
 */
namespace Lanralor.DeployedScripts.MdnReducers;

using Configuration = Lanralor.Dependz.Configuration.DummyScriptConfiguration;

public class RadiusAbs: Lanralor.Dependz.MdnReducer <Configuration>
{
   public override string Description
   {
      get { return "y.r"; }
   }
   
   public override Dependz.Color.ColorDeterminant Reduce (
      Lanralor.Dependz.IFluonContext fx,
      Lanralor.Dependz.IFluonConfiguration fc,
      Lanralor.Dependz.IPixelContext px,
      Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double ev, double evp,
      Lanralor.Dependz.Color.ColorDeterminant a, int ri, bool hasEscaped )
   {
      return a.Replace( y.ra );
   }
}

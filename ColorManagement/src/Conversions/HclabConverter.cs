/*
 * Converts between Lab and its polar form with unit scaling: hue as a fraction of a full turn, and
 * chroma and lightness divided by 100. The RGB entry points leave the Lab step to LabConverter.
 * BringInGamut hands the polar color to HslInGamut together with a converter that skips the gamut
 * step.
 */
using System;
using ColorManagement.ColorModels;
using Got.Libraries;

namespace ColorManagement.Conversions
{
  public static class HclabConverter
  {
    public static IHcl FromLab( ILab lab )
    {
      double hRadians = MathLib.Atan2( lab.B, lab.A );
      return new Hcl
      {
        H = MathLib.RadiansToDegreesTryPositive( hRadians ) / 360,
        C = Math.Sqrt( lab.A * lab.A + lab.B * lab.B ) / 100,
        L = lab.L / 100,
      };
    }

    /// <summary>
    /// Example: H = 0.25, C = 0.5 and L = 0.6 give a hue of 90°, so L = 60, A ≈ 0 and B = 50.
    /// </summary>
    public static ILab ToLab( IHcl hcl )
    {
      double hRadians = MathLib.DegreesToRadians( hcl.H * 360 );
      return new Lab
      {
        L = hcl.L * 100,
        A = Math.Cos( hRadians ) * hcl.C * 100,
        B = Math.Sin( hRadians ) * hcl.C * 100,
      };
    }

    public static IHcl FromRgb( IRgbScalar rgb, ColorSpaceName colorSpaceName )
    {
      var lab = LabConverter.FromRgb( rgb, colorSpaceName );
      double hRadians = MathLib.Atan2( lab.B, lab.A );
      return new Hcl
      {
        H = MathLib.RadiansToDegreesTryPositive( hRadians ) / 360,
        C = Math.Sqrt( lab.A * lab.A + lab.B * lab.B ) / 100,
        L = lab.L / 100,
      };
    }

    public static IRgbScalar ToRgb( IHcl hcl, ColorSpaceName colorSpaceName, bool bringInGamut )
    {
      if ( bringInGamut )
      { // this fixes ToRgb(FromRgb(x)) != x
        hcl = BringInGamut( hcl, colorSpaceName );
      }
      double hRadians = MathLib.DegreesToRadians( hcl.H * 360 );
      var lab = new Lab
      {
        L = hcl.L * 100,
        A = Math.Cos( hRadians ) * hcl.C * 100,
        B = Math.Sin( hRadians ) * hcl.C * 100,
      };
      // The same bringInGamut flag is passed on to LabConverter.ToRgb.
      return LabConverter.ToRgb( lab, colorSpaceName, bringInGamut );
    }

    public static ILab BringInGamut( ILab lab, ColorSpaceName colorSpaceName )
    {
      return ToLab( BringInGamut( FromLab( lab ), colorSpaceName ) );
    }

    public static IHcl BringInGamut( IHcl hcl, ColorSpaceName colorSpaceName )
    {
      // The converter calls ToRgb with bringInGamut set to false, so probing a candidate never
      // re-enters this method.
      var hsl = new HslInGamut( hcl.H, hcl.C, hcl.L, colorSpaceName, ( h, c, l, csn, toRgb ) => ToRgb( new Hcl( h, c, l ), csn, false ) );
      hsl.BringInGamut();
      return new Hcl( hsl.H, hsl.S, hsl.L );
    }
  }
}

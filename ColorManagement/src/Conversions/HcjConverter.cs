/*
 * Converts between display RGB and appearance coordinates with a CIECAM02-style model. The forward
 * path decodes sRGB to XYZ, moves it into CAT02 cone space and adapts it toward the D65 white. It
 * then compresses the responses in Hunt-Pointer-Estevez space and reduces them to lightness J,
 * chroma C and hue h; cam022rgb walks the same chain backwards. The public methods scale the
 * results to units, and the Jab pair adds a uniform space. Every public call builds a fresh VCO,
 * whose constructor derives the viewing-condition values.
 */
using System;
using ColorManagement.ColorModels;
using Got.Libraries;

namespace ColorManagement.Conversions
{
  /// <summary>
  /// Some code translated from https://github.com/alchemy-fr/Color-Toolkit/blob/master/conversion/color_conversion.js
  /// </summary>
  public static class HcjConverter
  {
    // Temporary, for conversions.

    private class JCh { public double J, C, h; }
    private class Jab { public double J, a, b; }
    private class LMS { public double l, m, s; }
    private class RGB { public double r, g, b; }
    private class XYZ { public double x, y, z; }
    /// <summary>
    /// Holds every output of the forward model. rgbToJch keeps only J, C and h, while rgbToJab
    /// reads J, M and h.
    /// </summary>
    private class TheColor { public double J, C, h, H, Q, M, s; }

    private static double deg2rad = Math.PI / 180;
    private static double rad2deg = 180 / Math.PI;

    /// <summary>
    /// Holds the viewing conditions. la, yb, f, c and nc are fixed inputs, while d, fl, nbb, n, z
    /// and ncb stay 0 until VCO.Init derives them.
    /// </summary>
    private class VC
    {
      public const double D65_X = 95.047;
      public const double D65_Y = 100;
      public const double D65_Z = 108.883;

      public global::ColorManagement.Conversions.HcjConverter.LMS D65_LMS;
      public double la = 4.074366543152521; // this was called La
      public double yb = 20; // this was called Yb
      public double f = 1;
      public double c = 0.69;
      public double nc = 1;
      public double d;
      public double fl;
      public double nbb;
      public double n;
      public double z;
      public double ncb;
    }

    private class VCO
    {
      private VC VC;

      public VCO()
      {
        VC = new VC();
        Init( VC );
      }

      public RGB jchToRgb( JCh jch )
      {
        return cam022rgb( jch.J, jch.C, jch.h );
      }

      /// <summary>
      /// Takes one color along the forward path: sRGB to XYZ, XYZ to CAT02 cone responses, then the
      /// appearance model. H, Q, M and s are computed there but dropped here.
      /// </summary>
      public JCh rgbToJch( RGB o )
      {
        XYZ xyz = HcjConverter.rgb2xyz( o.r, o.g, o.b );
        LMS xyzTo02Result1 = HcjConverter.xyz2cat02( xyz.x, xyz.y, xyz.z );
        TheColor xyzTo02Result2 = cat022cam02( xyzTo02Result1.l, xyzTo02Result1.m, xyzTo02Result1.s );
        return new JCh {
          J = xyzTo02Result2.J,
          C = xyzTo02Result2.C,
          h = xyzTo02Result2.h
        };
      }

      /// <summary>
      /// Must run before any conversion, because every derived field starts at 0. With la ≈ 4.07
      /// and yb = 20 it gives n = 0.2, z ≈ 1.927, fl ≈ 0.273, nbb ≈ 1.000 and adaptation degree d ≈
      /// 0.832.
      /// </summary>
      private static void Init( VC vc )
      {
        // VC provides the ability to define the rendering conditions.
        // These are default values for reflective material.
        // They are best when working with RGB and HSL.

        vc.D65_LMS = HcjConverter.xyz2cat02( VC.D65_X, VC.D65_Y, VC.D65_Z );
        vc.n = vc.yb / 100;
        vc.z = 1.48 + Math.Sqrt( vc.n );

        double k = 1 / ( vc.la * 5 + 1 );
        vc.fl = 0.2 * Math.Pow( k, 4 ) * ( vc.la * 5 ) + 0.1 * Math.Pow( ( 1 - Math.Pow( k, 4 ) ), 2 ) * Math.Pow( ( vc.la * 5 ), ( 1.0 / 3 ) );
        vc.nbb = 0.725 * Math.Pow( 1 / vc.n, 0.2 );
        vc.ncb = vc.nbb;
        vc.d = vc.f * ( 1 - ( 1.0 / 3.6 ) * Math.Exp( ( -vc.la - 42 ) / 92 ) );
      }

      /// <summary>
      /// Compresses one cone response. An input of 0 yields 0.1, and the result approaches 400.1 as
      /// the input grows. A negative fl*coneResponse makes Math.Pow return NaN.
      /// </summary>
      private static double nonlinearAdaptation( double coneResponse, double fl )
      {
        double p = Math.Pow( fl * coneResponse / 100, 0.42 );
        return 400 * p / ( 27.13 + p ) + 0.1;
      }

      /// <summary>
      /// Inverts nonlinearAdaptation by removing the 0.1 offset, solving 400p/(27.13+p) for p, and
      /// then undoing the 0.42 power and the fl/100 scaling.
      /// </summary>
      private static double inverseNonlinearAdaptation( double coneResponse, double fl )
      {
        return 100.0 / fl * Math.Pow( 27.13 * Math.Abs( coneResponse - 0.1 ) / ( 400 - Math.Abs( coneResponse - 0.1 ) ), 1 / 0.42 );
      }

      /// <summary>
      /// Computes the achromatic response of the D65 white, after the same adaptation and
      /// compression that colors get. J is normalized by this value, which is recomputed on every
      /// call.
      /// </summary>
      private double achromaticResponseToWhite()
      {
        double D65_cone_0 = VC.D65_LMS.l;
        double D65_cone_1 = VC.D65_LMS.m;
        double D65_cone_2 = VC.D65_LMS.s;
        double D65_cone_0_adj = D65_cone_0 * ( VC.d * 100 / D65_cone_0 + ( 1 - VC.d ) );
        double D65_cone_1_adj = D65_cone_1 * ( VC.d * 100 / D65_cone_1 + ( 1 - VC.d ) );
        double D65_cone_2_adj = D65_cone_2 * ( VC.d * 100 / D65_cone_2 + ( 1 - VC.d ) );
        (double cat02Result0A, double cat02Result1A, double cat02Result2A) = HcjConverter.cat022hpe( D65_cone_0_adj, D65_cone_1_adj, D65_cone_2_adj );
        double nonlinearAdaptionResult0A = nonlinearAdaptation( cat02Result0A, VC.fl );
        double nonlinearAdaptionResult1A = nonlinearAdaptation( cat02Result1A, VC.fl );
        double nonlinearAdaptionResult2A = nonlinearAdaptation( cat02Result2A, VC.fl );
        return ( 2 * nonlinearAdaptionResult0A + nonlinearAdaptionResult1A + 0.05 * nonlinearAdaptionResult2A - 0.305 ) * VC.nbb;
      }

      /// <summary>
      /// Turns CAT02 cone responses into appearance correlates using the same steps as
      /// achromaticResponseToWhite. A color equal to the D65 white therefore gets J_a equal to that
      /// response and J = 100.
      /// </summary>
      private TheColor cat022cam02( double l, double m, double s )
      {
        double cTransform( double cone, double D65_cone )
        {
          return cone * ( VC.D65_Y * VC.d / D65_cone + ( 1 - VC.d ) );
        }
        LMS D65 = HcjConverter.xyz2cat02( VC.D65_X, VC.D65_Y, VC.D65_Z );
        double cone0 = cTransform( l, D65.l );
        double cone1 = cTransform( m, D65.m );
        double cone2 = cTransform( s, D65.s );
        (double cat02Result0, double cat02Result1, double cat02Result2) = HcjConverter.cat022hpe( cone0, cone1, cone2 );
        double arg1 = nonlinearAdaptation( cat02Result0, VC.fl );
        double arg2 = nonlinearAdaptation( cat02Result1, VC.fl );
        double arg3 = nonlinearAdaptation( cat02Result2, VC.fl );
        double E_a = arg1 - 12 * arg2 / 11 + arg3 / 11; // don't confuse with what Wikipedia calls E_a
        double E_b = ( 1.0 / 9 ) * ( arg1 + arg2 - 2 * arg3 );
        TheColor ret = new TheColor();
        // Negative angles are shifted up by 360 so that h is non-negative.
        ret.h = rad2deg * MathLib.Atan2( E_b, E_a );
        if ( ret.h < 0 ) { ret.h += 360; }
        double x, y;
        // Hue quadrature H interpolates between the hue angles 20.14, 90, 164.25 and 237.53 with
        // their weights. For example, h = 90 gives x = 74.25 and H = 100. Hues below 20.14 land in
        // 300…400, so h = 0 gives H ≈ 380.2.
        if ( ret.h < 20.14 ) { x = ( ret.h + 122.47 ) / 1.2 + ( 20.14 - ret.h ) / 0.8; ret.H = 300 + ( 100 * ( ( ret.h + 122.47 ) / 1.2 ) ) / x; }
        else if ( ret.h < 90 ) { x = ( ret.h - 20.14 ) / 0.8 + ( 90 - ret.h ) / 0.7; ret.H = ( 100 * ( ( ret.h - 20.14 ) / 0.8 ) ) / x; }
        else if ( ret.h < 164.25 ) { x = ( ret.h - 90 ) / 0.7 + ( 164.25 - ret.h ) / 1.0; ret.H = 100 + ( ( 100 * ( ( ret.h - 90 ) / 0.7 ) ) / x ); }
        else if ( ret.h < 237.53 ) { x = ( ret.h - 164.25 ) / 1.0 + ( 237.53 - ret.h ) / 1.2; ret.H = 200 + ( ( 100 * ( ( ret.h - 164.25 ) / 1.0 ) ) / x ); }
        else { x = ( ret.h - 237.53 ) / 1.2 + ( 360 - ret.h + 20.14 ) / 0.8; ret.H = 300 + ( ( 100 * ( ( ret.h - 237.53 ) / 1.2 ) ) / x ); }
        double J_a = ( 2 * arg1 + arg2 + 0.05 * arg3 - 0.305 ) * VC.nbb;
        ret.J = 100 * Math.Pow( ( J_a ) / achromaticResponseToWhite(), VC.c * VC.z );
        double t_a = .25 * ( Math.Cos( ret.h * Math.PI / 180 + 2 ) + 3.8 );
        double t = 3846.153846153846 * VC.nc * VC.ncb * t_a * Math.Sqrt( E_a * E_a + E_b * E_b ) / ( arg1 + arg2 + 1.05 * arg3 );
        ret.C = Math.Pow( t, 0.9 ) * Math.Sqrt( ret.J / 100 ) * Math.Pow( 1.64 - Math.Pow( 0.29, VC.n ), 0.73 );
        ret.Q = 4 / VC.c * Math.Sqrt( (ret.J)/(100) ) * ( achromaticResponseToWhite() + 4 ) * Math.Pow( VC.fl, 0.25 );
        ret.M = ret.C * Math.Pow( VC.fl, 0.25 );
        ret.s = 100 * Math.Sqrt( ret.M / ret.Q );
        return ret;
      }

      /// <summary>
      /// Rebuilds the three compressed responses from A and the opponent values aa and bb. The
      /// result goes through inverseNonlinearAdaptation and hpe2xyz, so these values are HPE
      /// responses rather than CAT02 ones.
      /// </summary>
      private static LMS Aab2Cat02LMS( double A, double aa, double bb, double nbb )
      {
        double Aw = A / nbb + 0.305;
        double x = 0.32787 * Aw + 0.32145 * aa + 0.20527 * bb;
        double y = 0.32787 * Aw - 0.63507 * aa - 0.18603 * bb;
        double z = 0.32787 * Aw - 0.15681 * aa - 4.49038 * bb;
        return new LMS { l = x, m = y, s = z };
      }

      /// <summary>
      /// Inverse of cat022cam02. It recovers A and the opponent magnitude from J, C and the hue in
      /// degrees. It then rebuilds and expands the cone responses and undoes the HPE and CAT02
      /// steps to reach encoded sRGB.
      /// </summary>
      private RGB cam022rgb( double J, double C, double h )
      {
        double t;
        // A J treated as zero would divide by zero, so t becomes Double.MaxValue and ak ends up
        // near 0. Conversely, C = 0 gives t = 0 and an infinite ak, so am is infinite and both al
        // and an become 0, which is the gray axis.
        if ( MathLib.IsntZeroWithinEps( J ) )
        {
          t = Math.Pow( C / ( Math.Sqrt( J / 100 ) * Math.Pow( 1.64 - Math.Pow( 0.29, VC.n ), 0.73 ) ), 1.0 / 0.9 );
        }
        else { t = Double.MaxValue; }
        double aj = 0.25 * ( Math.Cos( h * Math.PI / 180 + 2 ) + 3.8 );
        double A = Math.Pow( J / 100, 1 / ( VC.c * VC.z ) ) * achromaticResponseToWhite();
        double ak = 3846.153846153846 * VC.nc * VC.ncb * aj / t;
        double V = A / VC.nbb + 0.305; // this is my own
        const double e = 1.05;

        // now we have where is A (the first value returned by cat022cam02)

        double am;
        double al;
        double an;
        double hRadians = h * Math.PI / 180;
        // Dividing by whichever of sin and cos is larger in magnitude keeps the cot or tan ratio
        // within [-1, 1]. This avoids dividing by a value near zero at hues such as 0° or 90°.
        if ( Math.Abs( Math.Sin( hRadians ) ) >= Math.Abs( Math.Cos( hRadians ) ) )
        {
          am = ak / Math.Sin( hRadians );
          al = V * (2 + e ) * ( 460.0 / 1403 ) / ( am + ( 2 + e ) * ( 220.0 / 1403 ) * ( Math.Cos( hRadians ) / Math.Sin( hRadians ) ) - ( 27.0 / 1403 ) + e * ( 6300.0 / 1403 ) );
          an = al * ( Math.Cos( hRadians ) / Math.Sin( hRadians ) );
        }
        else
        {
          am = ak / Math.Cos( hRadians );
          an = V * ( 2 + e ) * ( 460.0 / 1403 ) / ( am + ( 2 + e ) * ( 220.0 / 1403 ) - ( ( 27.0 / 1403 ) - e * ( 6300.0 / 1403 ) ) * ( Math.Sin( hRadians ) / Math.Cos( hRadians ) ) );
          al = an * ( Math.Sin( hRadians ) / Math.Cos( hRadians ) );
        }
        LMS cat022lmsResult = Aab2Cat02LMS( A, an, al, VC.nbb );

        // this is (x,y,z) from hpe2xyz

        double cat022lmsInverseResult0 = inverseNonlinearAdaptation( cat022lmsResult.l, VC.fl );
        double cat022lmsInverseResult1 = inverseNonlinearAdaptation( cat022lmsResult.m, VC.fl );
        double cat022lmsInverseResult2 = inverseNonlinearAdaptation( cat022lmsResult.s, VC.fl );
        XYZ xyz = HcjConverter.hpe2xyz( cat022lmsInverseResult0, cat022lmsInverseResult1, cat022lmsInverseResult2 );

        // this is (r,g,b) from xyz2rgb

        LMS xyzResultToAlpha = HcjConverter.xyz2cat02( xyz.x, xyz.y, xyz.z );
        LMS d65 = HcjConverter.xyz2cat02( VC.D65_X, VC.D65_Y, VC.D65_Z );
        // Undoes the per-channel adaptation scale that cTransform applied, using the same d and
        // D65 cone values.
        double chi0 = xyzResultToAlpha.l / ( 100 * VC.d / d65.l + ( 1 - VC.d ) );
        double chi1 = xyzResultToAlpha.m / ( 100 * VC.d / d65.m + ( 1 - VC.d ) );
        double chi2 = xyzResultToAlpha.s / ( 100 * VC.d / d65.s + ( 1 - VC.d ) );

        var xyzResult = HcjConverter.cat022xyz( chi0, chi1, chi2 );
        return HcjConverter.xyz2rgb( xyzResult.x, xyzResult.y, xyzResult.z );
      }

      /// <summary>
      /// Maps into the uniform space with the ucs coefficients: J' = (1 + 100·c1)·J / (1 + c1·J)
      /// and M' = ln(1 + c2·M)/c2, with a and b taken as M' along the hue angle. A white with J =
      /// 100 keeps J' = 100.
      /// </summary>
      public Jab rgbToJab( RGB o )
      {
        // this converts into cam02 ...
        XYZ xyz = HcjConverter.rgb2xyz( o.r, o.g, o.b );
        LMS xyzTo02Result = HcjConverter.xyz2cat02( xyz.x, xyz.y, xyz.z );
        TheColor nonlinearAdaptedColor = cat022cam02( xyzTo02Result.l, xyzTo02Result.m, xyzTo02Result.s );

        // this converts cam02 ... into jab ...

        var overridesJab = altCam02Coef.ucs;
        double J = ( 1 + 100 * overridesJab.c1 ) * nonlinearAdaptedColor.J / ( 1 + overridesJab.c1 * nonlinearAdaptedColor.J );
        J = J / overridesJab.k_l;
        double M = 1 / overridesJab.c2 * Math.Log( 1 + overridesJab.c2 * nonlinearAdaptedColor.M );
        double a = M * Math.Cos( deg2rad * nonlinearAdaptedColor.h );
        double b = M * Math.Sin( deg2rad * nonlinearAdaptedColor.h );

        return new Jab { J = J, a = a, b = b };
      }

      /// <summary>
      /// Inverts rgbToJab. It expands M', turns it into chroma with C = M / fl^0.25, solves J = J'
      /// / (1 + c1·(100 − J')), and hands J, C and h to cam022rgb.
      /// </summary>
      public RGB jabToRgb( Jab jab )
      {
        var overridesRgb = altCam02Coef.ucs;
        double J = jab.J;
        double a = jab.a;
        double b = jab.b;
        double M = ( Math.Exp( Math.Sqrt( a * a + b * b ) * overridesRgb.c2 ) - 1 ) / overridesRgb.c2;
        double h = rad2deg * MathLib.Atan2( b, a );
        if ( h < 0 )
        {
          h = 360 + h;
        }
        double C = M / Math.Pow( VC.fl, 0.25 );
        J = J / ( 1 + overridesRgb.c1 * ( 100 - J ) );
        return cam022rgb( J, C, h );
      }

      private class KLCC { public double k_l, c1, c2; }

      // Overrides only exist for CAM02
      private class altCam02Coef
      {
        public static KLCC lcd = new KLCC { k_l = 0.77, c1 = 0.007, c2 = 0.0053 };
        public static KLCC scd = new KLCC { k_l = 1.24, c1 = 0.007, c2 = 0.0363 };
        public static KLCC ucs = new KLCC { k_l = 1, c1 = 0.007, c2 = 0.0228 };
      }

    }

    /// <summary>
    /// Scales the results to units: hue is divided by 360, and chroma and lightness by 100. ToRgb
    /// multiplies them back.
    /// </summary>
    public static IHcj FromRgb( IRgbScalar rgb )
    {
      JCh jch = ( new VCO() ).rgbToJch( new RGB { r = rgb.R, g = rgb.G, b = rgb.B } );
      return new Hcj( jch.h / 360, jch.C / 100, jch.J / 100 );
    }

    /// <summary>
    /// When bringInGamut is set, the color is first adjusted against the Srgb gamut. BringInGamut's
    /// converter calls back here with false, which stops the recursion.
    /// </summary>
    public static IRgbScalar ToRgb( IHcj hcj, ColorSpaceName colorSpaceName = default, bool bringInGamut = true )
    {
      if ( bringInGamut )
      { // this fixes ToRgb(FromRgb(x)) != x
        hcj = BringInGamut( hcj, ColorSpaceName.Srgb );
      }
      RGB rgb = ( new VCO() ).jchToRgb( new JCh { J = hcj.J * 100, C = hcj.C * 100, h = hcj.H * 360 } );
      return RgbScalar.FromRgbScalar( rgb.r, rgb.g, rgb.b );
    }

    public static ILab JabFromRgb( IRgbScalar rgb )
    {
      // Maps a or b from -40…40 onto 0…1: -40 → 0, 0 → 0.5 and 40 → 1. Values beyond ±40 fall
      // outside 0…1.
      static double AbToUnit( double x )
      {
        return ( x + 40 ) / 80;
      }
      Jab jab = ( new VCO() ).rgbToJab( new RGB{r=rgb.R, g=rgb.G, b=rgb.B} ); 
      return new Lab( jab.J/100, AbToUnit(jab.a),  AbToUnit( jab.b ) ); // Min and max values in Jab: -40.00 --> 40.00
    }

    public static IRgbScalar JabToRgb( ILab jab, ColorSpaceName colorSpaceName, bool bringInGamut )
    {
      static double UnitToAb( double x ) { return ( x - 0.5 ) * 80; }
      RGB rgb = ( new VCO() ).jabToRgb( new Jab { J = jab.L * 100, a = UnitToAb( jab.A), b = UnitToAb(jab.B) } );
      return RgbScalar.FromRgbScalar( rgb.r, rgb.g, rgb.b );
    }

    public static IHcj BringInGamut( IHcj hcj, ColorSpaceName colorSpaceName )
    {
      // HslInGamut receives hue, chroma and lightness in its H, S and L slots, plus a converter
      // that turns a candidate into RGB without a further gamut step. The adjusted values are read
      // back in the same order.
      var hsl = new HslInGamut( hcj.H, hcj.C, hcj.J, colorSpaceName, ( h, c, l, csn, toRgb ) => ToRgb( new Hcj( h, c, l ), csn, false ) );
      hsl.BringInGamut();
      return new Hcj( hsl.H, hsl.S, hsl.L );
    }

    /// <summary>
    /// Decodes the sRGB channels, applies the sRGB-to-XYZ matrix and scales by 100. White (1, 1, 1)
    /// thus gives X ≈ 95.05, Y = 100 and Z ≈ 108.9, matching the D65 constants in VC.
    /// </summary>
    private static XYZ rgb2xyz( double r, double g, double b )
    {
      r = r > 0.04045 ? Math.Pow( ( r + 0.055 ) / 1.055, 2.4 ) : r / 12.92;
      g = g > 0.04045 ? Math.Pow( ( g + 0.055 ) / 1.055, 2.4 ) : g / 12.92;
      b = b > 0.04045 ? Math.Pow( ( b + 0.055 ) / 1.055, 2.4 ) : b / 12.92;
      return new XYZ {
        x = ( r * 0.4124 + g * 0.3576 + b * 0.1805 ) * 100,
        y = ( r * 0.2126 + g * 0.7152 + b * 0.0722 ) * 100,
        z = ( r * 0.0193 + g * 0.1192 + b * 0.9505 ) * 100
      };
    }

    /// <summary>
    /// Inverse of rgb2xyz without clamping. Out-of-gamut results can be negative, since negatives
    /// take the linear 12.92 branch, or they can exceed 1.
    /// </summary>
    private static RGB xyz2rgb( double x, double y, double z )
    {
      double toRGB( double d )
      {
        return d > 0.0031308
          ? 1.055 * Math.Pow( d, ( 1 / 2.4 ) ) - 0.055
          : 12.92 * d;
      }
      x /= 100; y /= 100; z /= 100;
      double r = x * 3.2404542 + y * -1.5371385 - z * 0.4985314;
      double g = x * -0.9692660 + y * 1.8760108 + z * 0.0415560;
      double b = x * 0.0556434 + y * -0.2040259 + z * 1.0572252;
      return new RGB { r = toRGB( r ), g = toRGB( g ), b = toRGB( b ) };
    }

    private static LMS xyz2cat02( double x, double y, double z )
    {
      double r = 0.7328 * x + 0.4296 * y - 0.1624 * z;
      double g = -0.7036 * x + 1.6975 * y + 0.0061 * z;
      double b = 0.0030 * x + 0.0136 * y + 0.9834 * z;
      return new LMS { l = r, m = g, s = b };
    }

    private static (double x, double y, double z) cat022xyz( double l, double m, double s )
    {
      double x = 1.096124 * l - 0.278869 * m + 0.182745 * s;
      double y = 0.454369 * l + 0.473533 * m + 0.072098 * s;
      double z = -0.009628 * l - 0.005698 * m + 1.015326 * s;
      return (x, y, z);
    }

    // hpe = Hunt-Pointer-Estevez cone space: this matrix is M_HPE times the inverse of the CAT02 matrix.
    private static (double x, double y, double z) cat022hpe( double l, double m, double s )
    {
      double x = 0.7409792 * l + 0.2180250 * m + 0.0410058 * s;
      double y = 0.2853532 * l + 0.6242014 * m + 0.0904454 * s;
      double z = -0.0096280 * l - 0.0056980 * m + 1.0153260 * s;
      return (x, y, z);
    }

    private static XYZ hpe2xyz( double l, double m, double s )
    {
      double x = 1.910197 * l - 1.112124 * m + 0.201908 * s;
      double y = 0.370950 * l + 0.629054 * m - 0.000008 * s;
      double z = s;
      return new XYZ { x = x, y = y, z = z };
    }

  }

}

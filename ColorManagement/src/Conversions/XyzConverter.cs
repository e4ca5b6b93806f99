/*
 * Converts scalar RGB colours in four named spaces to and from CIE XYZ, and adapts XYZ between the
 * D65 and D50 whites in both directions. Each From path linearises the channels with
 * GammaConverter.ToLinear and multiplies them by a 3×3 matrix. Each To path multiplies by the
 * inverse matrix and reapplies the transfer curve with GammaConverter.FromLinear. ToRgb can first
 * pull an out-of-gamut colour inward through BringInGamut, which drives XyzInGamut with a callback
 * into ToRgb that passes false, so the search does not recurse into itself.
 */
using System;
using ColorManagement.ColorModels;

namespace ColorManagement.Conversions;

/// <summary>
/// Provides methods to convert instances of <see cref="Xyz"/> to other color models and back.
/// </summary>
public static class XyzConverter
{
    /// <summary>
    /// Reference whites with Y normalised to 1; each RGB matrix below sends linear white (1, 1, 1)
    /// to roughly the D65 point.
    /// </summary>
    public static readonly IXyz D65 = new Xyz { X = 0.95047, Y = 1.00000, Z = 1.08883 };
    public static readonly IXyz D50 = new Xyz { X = 0.96422, Y = 1.00000, Z = 0.82521 };
    
    /// <summary>
    /// Epsilon3 is Epsilon1 cubed (6³ = 216, 29³ = 24389) and Kappa is (29/3)³; these are the CIE
    /// L*a*b* threshold and slope constants, kept as exact fractions.
    /// </summary>
    public const double Epsilon1 = 6.0 / 29;
    public const double Epsilon3 = 216.0 / 24389;
    public const double Kappa = 24389.0 / 27.0;

    /// <summary>
    /// A linear 3×3 map from D65-relative to D50-relative XYZ; tracing D65 through it gives about
    /// (0.9643, 1.0000, 0.8249), close to the D50 constant. The method returns a new object and
    /// leaves the input unchanged.
    /// </summary>
    public static IXyz D65_D50(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        return new Xyz
        {
            X = +1.0479298208405488 * x + 0.022946793341019088 * y - 0.05019222954313557 * z,
            Y = +0.029627815688159344 * x + 0.9904344845732490 * y - 0.01707382502938514 * z,
            Z = -0.009243058152591178 * x + 0.015055144896577895 * y + 0.7518742899580008 * z
        };
    }

    /// <summary>
    /// Inverse of D65_D50, taking D50-relative XYZ back to D65; change the two matrices only
    /// together.
    /// </summary>
    public static IXyz D50_D65(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        return new Xyz
        {
            X = +0.9554734527042182 * x - 0.023098536874261423 * y + 0.0632593086610217 * z,
            Y = -0.028369706963208136 * x + 1.0099954580058226 * y + 0.021041398966943008 * z,
            Z = +0.012314001688319899 * x - 0.020507696433477912 * y + 1.3303659366080753 * z
        };
    }
    
    #region RGB

    /// <summary>
    /// Dispatches on the space name; any value other than the four listed throws
    /// ArgumentOutOfRangeException, and ToRgb does the same.
    /// </summary>
    public static IXyz FromRgb(IRgbScalar rgb, ColorSpaceName colorSpaceName) =>
        colorSpaceName switch
        {
            ColorSpaceName.Srgb => FromSRgb(rgb),
            ColorSpaceName.DciP3 => FromDciP3(rgb),
            ColorSpaceName.Argb => FromArgb(rgb),
            ColorSpaceName.Rec2020 => FromRec2020(rgb),
            _ => throw new ArgumentOutOfRangeException(nameof(colorSpaceName)),
        };
    
    /// <summary>
    /// Result channels are not clamped unless bringInGamut is true. Otherwise a colour outside the
    /// space's gamut gives components below 0 or above 1.
    /// </summary>
    public static IRgbScalar ToRgb(IXyz xyz, ColorSpaceName colorSpaceName, bool bringInGamut)
    {
        // Gamut correction works on XYZ before the conversion, so the matrix and the transfer
        // curve then run on the adjusted value.
        if (bringInGamut)
            xyz = BringInGamut(xyz, colorSpaceName);

        return colorSpaceName switch
        {
            ColorSpaceName.Srgb => ToSRgb(xyz),
            ColorSpaceName.DciP3 => ToDciP3(xyz),
            ColorSpaceName.Argb => ToArgb(xyz),
            ColorSpaceName.Rec2020 => ToRec2020(xyz),
            _ => throw new ArgumentOutOfRangeException(nameof(colorSpaceName)),
        };
    }
    
    /// <summary>
    /// The callback ignores its bool argument and calls ToRgb with false, which keeps the gamut
    /// test from calling BringInGamut again. A colour already in gamut comes back unchanged in a
    /// new Xyz.
    /// </summary>
    public static IXyz BringInGamut(IXyz xyz, ColorSpaceName colorSpaceName)
    {
        var inGamut = new XyzInGamut(
            xyz.X, xyz.Y, xyz.Z, colorSpaceName,
            (x, y, z, csn, _) => ToRgb(new Xyz{X = x, Y = y, Z = z}, csn, false));
        
        inGamut.BringInGamut();
        return new Xyz(inGamut.X, inGamut.Y, inGamut.Z);
    }
    
    #endregion

    #region RGB details
    
    private static IXyz FromSRgb(IRgbScalar rgb)
    {
        var red = GammaConverter.ToLinear(rgb.R, ColorSpaceName.Srgb);
        var green = GammaConverter.ToLinear(rgb.G, ColorSpaceName.Srgb);
        var blue = GammaConverter.ToLinear(rgb.B, ColorSpaceName.Srgb);

        // The Y row sums to 1 (0.2126 + 0.7152 + 0.0722), so linear white gives Y = 1, X ≈ 0.9505
        // and Z ≈ 1.0891, the D65 white.
        return new Xyz
        {
            X = + 0.4123907992659593440 * red + 0.3575843393838780000 * green + 0.1804807884018343000 * blue,
            Y = + 0.2126390058715102700 * red + 0.7151686787677560000 * green + 0.0721923153607337100 * blue,
            Z = + 0.0193308187155918200 * red + 0.1191947797946259800 * green + 0.9505321522496607000 * blue,
        };
    }

    private static IRgbScalar ToSRgb(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        // Inverse of the FromSRgb matrix: for the D65 white, the red row gives 3.0804 − 1.5374 −
        // 0.5429 ≈ 1.0. Out-of-gamut colours give linear values below 0 or above 1, and these
        // reach FromLinear unclamped.
        var red = + 3.2409699419045226000 * x - 1.5373831775700940000 * y - 0.4986107602930034000 * z;
        var green = - 0.9692436362808796000 * x + 1.8759675015077202000 * y + 0.0415550574071755900 * z;
        var blue = + 0.0556300796969936600 * x - 0.2039769588889765200 * y + 1.0569715142428786000 * z;

        return new RgbScalar
        {
            R = GammaConverter.FromLinear(red, ColorSpaceName.Srgb),
            G = GammaConverter.FromLinear(green, ColorSpaceName.Srgb),
            B = GammaConverter.FromLinear(blue, ColorSpaceName.Srgb),
        };
    }
    
    private static IXyz FromDciP3(IRgbScalar rgb)
    {
        var red = GammaConverter.ToLinear(rgb.R, ColorSpaceName.DciP3);
        var green = GammaConverter.ToLinear(rgb.G, ColorSpaceName.DciP3);
        var blue = GammaConverter.ToLinear(rgb.B, ColorSpaceName.DciP3);

        // The Y row again sums to 1 (0.2290 + 0.6917 + 0.0793) and the X row to about 0.9505, so
        // this space shares the D65 white; red contributes nothing to Z.
        return new Xyz
        {
            X = + 0.4865709486482162000 * red + 0.2656676931690930600 * green + 0.1982172852343625000 * blue,
            Y = + 0.2289745640697488000 * red + 0.6917385218365064000 * green + 0.0792869140937450000 * blue,
            Z = + 0.0000000000000000000 * red + 0.0451133818589026400 * green + 1.0439443689009760000 * blue,
        };
    }

    private static IRgbScalar ToDciP3(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        // Inverse of the FromDciP3 matrix; change both together, or round trips drift.
        var red = + 2.49349691194142500000 * x - 0.93138361791912390000 * y - 0.40271078445071684000 * z;
        var green = - 0.82948896956157470000 * x + 1.76266406031834630000 * y + 0.02362468584194357700 * z;
        var blue = + 0.03584583024378447000 * x - 0.07617238926804182000 * y + 0.95688452400768720000 * z;

        return new RgbScalar
        {
            R = GammaConverter.FromLinear(red, ColorSpaceName.DciP3),
            G = GammaConverter.FromLinear(green, ColorSpaceName.DciP3),
            B = GammaConverter.FromLinear(blue, ColorSpaceName.DciP3),
        };
    }

    private static IXyz FromArgb(IRgbScalar rgb)
    {
        var red = GammaConverter.ToLinear(rgb.R, ColorSpaceName.Argb);
        var green = GammaConverter.ToLinear(rgb.G, ColorSpaceName.Argb);
        var blue = GammaConverter.ToLinear(rgb.B, ColorSpaceName.Argb);

        // Linear white gives Y ≈ 1 (0.2973 + 0.6274 + 0.0753) and X ≈ 0.9505, again the D65 white.
        return new Xyz
        {
            X = + 0.5766690429101305000 * red + 0.1855582379065463000 * green + 0.1882286462349947000 * blue,
            Y = + 0.2973449752505360500 * red + 0.6273635662554661000 * green + 0.0752914584939978800 * blue,
            Z = + 0.0270313613864123400 * red + 0.0706888525358272300 * green + 0.9913375368376388000 * blue,
        };
    }

    private static IRgbScalar ToArgb(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        var red = + 2.0415879038107465000 * x - 0.5650069742788596000 * y - 0.3447313507783295600 * z;
        var green = - 0.9692436362808795000 * x + 1.8759675015077202000 * y + 0.0415550574071755700 * z;
        var blue = + 0.0134442806320311420 * x - 0.1183623922310183800 * y + 1.0151749943912054000 * z;

        return new RgbScalar
        {
            R = GammaConverter.FromLinear(red, ColorSpaceName.Argb),
            G = GammaConverter.FromLinear(green, ColorSpaceName.Argb),
            B = GammaConverter.FromLinear(blue, ColorSpaceName.Argb),
        };
    }
    
    private static IXyz FromRec2020(IRgbScalar rgb)
    {
        var red = GammaConverter.ToLinear(rgb.R, ColorSpaceName.Rec2020);
        var green = GammaConverter.ToLinear(rgb.G, ColorSpaceName.Rec2020);
        var blue = GammaConverter.ToLinear(rgb.B, ColorSpaceName.Rec2020);

        // The Y row sums to 1 (0.2627 + 0.6780 + 0.0593); as in DciP3, red adds nothing to Z.
        return new Xyz
        {
            X = + 0.6369580483012914000 * red + 0.1446169035862083200 * green + 0.1688809751641721000 * blue,
            Y = + 0.2627002120112671000 * red + 0.6779980715188708000 * green + 0.0593017164698619600 * blue,
            Z = + 0.0000000000000000000 * red + 0.0280726930490874280 * green + 1.0609850577107910000 * blue,
        };
    }

    private static IRgbScalar ToRec2020(IXyz xyz)
    {
        var x = xyz.X;
        var y = xyz.Y;
        var z = xyz.Z;

        // Inverse of the FromRec2020 matrix; the channels go to FromLinear without clamping.
        var red = + 1.71665118797126740000 * x - 0.35567078377639233000 * y - 0.25336628137365974000 * z;
        var green = - 0.66668435183248920000 * x + 1.61648123663493950000 * y + 0.01576854581391113000 * z;
        var blue = + 0.01763985744531078300 * x - 0.04277061325780852400 * y + 0.94210312123547380000 * z;

        return new RgbScalar
        {
            R = GammaConverter.FromLinear(red, ColorSpaceName.Rec2020),
            G = GammaConverter.FromLinear(green, ColorSpaceName.Rec2020),
            B = GammaConverter.FromLinear(blue, ColorSpaceName.Rec2020),
        };
    }
    
    #endregion
}

/*
 * Converts colors between a text form and the library's scalar, 8-bit and 16-bit color models. The
 * text form is a letter-prefixed, dash-separated triple of integers on a 0..IntegerMax scale, such
 * as "H5000-S2500-L7500". Every From method reduces its input to a scalar model and ends in one of
 * five formatters (RGB, HSL, HCJ, HCL, HSV), which scale each component to an integer. The
 * ParseAny methods trim and uppercase a string, pick its model from the first letter and the
 * component letters it contains, and go through RGB scalar whenever source and target models
 * differ. All parsing ends in ParseComponent, which slices the digits between letter positions and
 * enforces the range; the class keeps no state.
 */
using ColorManagement.ColorModels;
using Got.Libraries;

namespace ColorManagement.Conversions;

public static class TypeableColorConverter
{
    /// <summary>
    /// Upper bound of every typed component and the divisor that maps it back to a scalar: 10000
    /// maps to 1.0 and 2500 to 0.25. ParseComponent rejects anything above it.
    /// </summary>
    public const int IntegerMax = 10000;

    /// <summary>
    /// The {0} slot receives the input after trimming and uppercasing, so the message shows the
    /// normalized string, not the caller's original text.
    /// </summary>
    const string InvalidColorFormat = "Color '{0}' has no valid format: Hx-Sx-Lx, Hx-Cx-Jx, Hx-Cx-Lx, Hx-Sx-Vx, Rx-Gx-Bx";

    /// <summary>
    /// Runs all five ParseAny conversions on the same color and joins their string forms with " | "
    /// in the order HSL, HCJ, HCL, HSV, RGB. A malformed color throws from the first parse, so
    /// nothing partial is returned. colorSpaceName matters only where an HCJ or HCL conversion is
    /// involved.
    /// </summary>
    public static string ToTextAllFormats(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        ITypeableHsl hsl = ParseAnyIntoTypeableHsl(color, colorSpaceName);
        ITypeableHcj hcj = ParseAnyIntoTypeableHcj(color, colorSpaceName);
        ITypeableHcl hcl = ParseAnyIntoTypeableHcl(color, colorSpaceName);
        ITypeableHsv hsv = ParseAnyIntoTypeableHsv(color, colorSpaceName);
        ITypeableRgb rgb = ParseAnyIntoTypeableRgb(color, colorSpaceName);
        return $"{hsl} | {hcj} | {hcl} | {hsv} | {rgb}";
    }

    /// <summary>
    /// Scales each scalar channel with MathLib.ScaleUnitaryToInt against IntegerMax. It then writes
    /// exactly one dash between parts, which is the spacing ParseComponent's length arithmetic
    /// relies on when the text is parsed back.
    /// </summary>
    public static ITypeableColor FromRgbScalar(IRgbScalar rgb)
    {
        int r = MathLib.ScaleUnitaryToInt(rgb.R, IntegerMax);
        int g = MathLib.ScaleUnitaryToInt(rgb.G, IntegerMax);
        int b = MathLib.ScaleUnitaryToInt(rgb.B, IntegerMax);
        return new TypeableColor($"R{r}-G{g}-B{b}");
    }

    public static ITypeableColor FromRgbScalar(double r, double g, double b)
    {
        IRgbScalar rgb = RgbScalar.FromRgbScalar(r, g, b);
        return FromRgbScalar(rgb);
    }

    public static ITypeableColor FromTypeableRgb(ITypeableRgb rgb)
    {
        // d is a double so the divisions below are floating-point; integer division would turn
        // 2500 / 10000 into 0 instead of 0.25. The result is rescaled by FromRgbScalar, so the
        // round trip passes through the scalar model.
        double d = IntegerMax;
        IRgbScalar scalar = RgbScalar.FromRgbScalar(rgb.R / d, rgb.G / d, rgb.B / d);
        return FromRgbScalar(scalar);
    }

    /// <summary>
    /// Same path as the overload above for loose integers. Range checks exist only in
    /// ParseComponent, so values here go through unchecked.
    /// </summary>
    public static ITypeableColor FromTypeableRgb(int r, int g, int b)
    {
        double d = IntegerMax;
        IRgbScalar scalar = RgbScalar.FromRgbScalar(r / d, g / d, b / d);
        return FromRgbScalar(scalar);
    }

    /// <summary>
    /// The 16-bit channels are first normalized by RgbScalar.FromRgb16Bits. The resulting text
    /// therefore uses the 0..IntegerMax scale, not the 16-bit range.
    /// </summary>
    public static ITypeableColor FromRgb16Bits(IRgb16Bits rgb)
    {
        IRgbScalar scalar = RgbScalar.FromRgb16Bits(rgb);
        return FromRgbScalar(scalar);
    }

    public static ITypeableColor FromRgb16Bits(ushort r, ushort g, ushort b)
    {
        IRgbScalar scalar = RgbScalar.FromRgb16Bits(r, g, b);
        return FromRgbScalar(scalar);
    }

    /// <summary>
    /// Converts the RGB input to HSL with HslConverter before formatting, so the result is an
    /// "H..-S..-L.." string rather than an RGB one. The other ...To... helpers below follow the
    /// same pattern for HCJ and HSV.
    /// </summary>
    public static ITypeableColor FromRgb16BitsToHsl(ushort r, ushort g, ushort b)
    {
        return FromHsl(HslConverter.FromRgb(RgbScalar.FromRgb16Bits(r, g, b)));
    }

    public static ITypeableColor FromRgb16BitsToHcj(ushort r, ushort g, ushort b)
    {
        return FromHcj(HcjConverter.FromRgb(RgbScalar.FromRgb16Bits(r, g, b)));
    }

    /// <summary>
    /// 8-bit counterpart of FromRgb16Bits; the output is on the same 0..IntegerMax scale whatever
    /// the input depth.
    /// </summary>
    public static ITypeableColor FromRgb8Bits(IRgb8Bits rgb)
    {
        IRgbScalar scalar = RgbScalar.FromRgb8Bits(rgb);
        return FromRgbScalar(scalar);
    }

    public static ITypeableColor FromRgb8Bits(byte r, byte g, byte b)
    {
        IRgbScalar scalar = RgbScalar.FromRgb8Bits(r, g, b);
        return FromRgbScalar(scalar);
    }

    public static ITypeableColor FromRgb8BitsToHsl(byte r, byte g, byte b)
    {
        IRgbScalar rgb = RgbScalar.FromRgb8Bits(r, g, b);
        return FromHsl(HslConverter.FromRgb(rgb));
    }

    public static ITypeableColor FromRgb8BitsToHcj(byte r, byte g, byte b)
    {
        IRgbScalar rgb = RgbScalar.FromRgb8Bits(r, g, b);
        return FromHcj(HcjConverter.FromRgb(rgb));
    }

    public static ITypeableColor FromRgb8BitsToHsv(byte r, byte g, byte b)
    {
        IRgbScalar rgb = RgbScalar.FromRgb8Bits(r, g, b);
        return FromHsv(HsvConverter.FromRgb(rgb));
    }

    /// <summary>
    /// The hue goes through the same unit-range scaling as S and L, and ParseHsl divides it by
    /// IntegerMax again. Within this file, hue is therefore handled as a unit-range value like the
    /// other two components.
    /// </summary>
    public static ITypeableColor FromHsl(IHsl hsl)
    {
        int h = MathLib.ScaleUnitaryToInt(hsl.H, IntegerMax);
        int s = MathLib.ScaleUnitaryToInt(hsl.S, IntegerMax);
        int l = MathLib.ScaleUnitaryToInt(hsl.L, IntegerMax);
        return new TypeableColor($"H{h}-S{s}-L{l}");
    }

    /// <summary>
    /// Wraps loose doubles in an Hsl so they share the single formatting path in FromHsl.
    /// </summary>
    public static ITypeableColor FromHslScalar(double h, double s, double l)
    {
        return FromHsl(new Hsl(h, s, l));
    }

    /// <summary>
    /// Reverses the typed scale with a double divisor, then rescales in FromHsl, mirroring
    /// FromTypeableRgb.
    /// </summary>
    public static ITypeableColor FromTypeableHsl(ITypeableHsl hsl)
    {
        double d = IntegerMax;
        Hsl value = new(hsl.H / d, hsl.S / d, hsl.L / d);
        return FromHsl(value);
    }

    public static ITypeableColor FromTypeableHsl(int h, int s, int l)
    {
        double d = IntegerMax;
        Hsl value = new(h / d, s / d, l / d);
        return FromHsl(value);
    }

    /// <summary>
    /// Same scaling as FromHsl, with letters H, C and J.
    /// </summary>
    public static ITypeableColor FromHcj(IHcj hcj)
    {
        int h = MathLib.ScaleUnitaryToInt(hcj.H, IntegerMax);
        int c = MathLib.ScaleUnitaryToInt(hcj.C, IntegerMax);
        int j = MathLib.ScaleUnitaryToInt(hcj.J, IntegerMax);
        return new TypeableColor($"H{h}-C{c}-J{j}");
    }

    public static ITypeableColor FromHcjScalar(double h, double c, double j)
    {
        return FromHcj(new Hcj(h, c, j));
    }

    public static ITypeableColor FromTypeableHcj(ITypeableHcj hcj)
    {
        double d = IntegerMax;
        Hcj value = new(hcj.H / d, hcj.C / d, hcj.J / d);
        return FromHcj(value);
    }

    public static ITypeableColor FromTypeableHcj(int h, int c, int j)
    {
        double d = IntegerMax;
        Hcj value = new(h / d, c / d, j / d);
        return FromHcj(value);
    }

    /// <summary>
    /// Same scaling as FromHsl, with letters H, C and L; the L here marks the HCL form, which
    /// parsers tell apart from HSL by the C.
    /// </summary>
    public static ITypeableColor FromHcl(IHcl hcl)
    {
        int h = MathLib.ScaleUnitaryToInt(hcl.H, IntegerMax);
        int c = MathLib.ScaleUnitaryToInt(hcl.C, IntegerMax);
        int l = MathLib.ScaleUnitaryToInt(hcl.L, IntegerMax);
        return new TypeableColor($"H{h}-C{c}-L{l}");
    }

    public static ITypeableColor FromHclScalar(double h, double c, double l)
    {
        return FromHcl(new Hcl(h, c, l));
    }

    public static ITypeableColor FromTypeableHcl(ITypeableHcl hcl)
    {
        double d = IntegerMax;
        Hcl value = new(hcl.H / d, hcl.C / d, hcl.L / d);
        return FromHcl(value);
    }

    public static ITypeableColor FromTypeableHcl(int h, int c, int l)
    {
        double d = IntegerMax;
        Hcl value = new(h / d, c / d, l / d);
        return FromHcl(value);
    }

    /// <summary>
    /// Same scaling as FromHsl, with letters H, S and V.
    /// </summary>
    public static ITypeableColor FromHsv(IHsv hsv)
    {
        int h = MathLib.ScaleUnitaryToInt(hsv.H, IntegerMax);
        int s = MathLib.ScaleUnitaryToInt(hsv.S, IntegerMax);
        int v = MathLib.ScaleUnitaryToInt(hsv.V, IntegerMax);
        return new TypeableColor($"H{h}-S{s}-V{v}");
    }

    public static ITypeableColor FromHsvScalar(double h, double s, double v)
    {
        return FromHsv(new Hsv(h, s, v));
    }

    public static ITypeableColor FromTypeableHsv(ITypeableHsv hsv)
    {
        double d = IntegerMax;
        Hsv value = new(hsv.H / d, hsv.S / d, hsv.V / d);
        return FromHsv(value);
    }

    public static ITypeableColor FromTypeableHsv(int h, int s, int v)
    {
        double d = IntegerMax;
        Hsv value = new(h / d, s / d, v / d);
        return FromHsv(value);
    }

    /// <summary>
    /// Extension method: parses any of the five text forms into typeable RGB, converts it with
    /// ToRgbScalar, then builds the 16-bit form. When colorSpaceName is omitted, its default value
    /// is passed on to the HCJ and HCL conversions.
    /// </summary>
    public static IRgb16Bits ParseAnyIntoRgb16Bits(this ITypeableColor color, ColorSpaceName colorSpaceName = default)
    {
        IRgbScalar rgb = ParseAnyIntoTypeableRgb(color, colorSpaceName).ToRgbScalar();
        return Rgb16Bits.FromRgbScalar(rgb);
    }

    /// <summary>
    /// Forwards the wrapped string; the typeable wrapper itself adds no parsing rules.
    /// </summary>
    public static ITypeableRgb ParseAnyIntoTypeableRgb(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        return ParseAnyIntoTypeableRgb(color.Value, colorSpaceName);
    }

    public static ITypeableRgb ParseAnyIntoTypeableRgb(string color, ColorSpaceName colorSpaceName = default)
    {
        // Trimming and uppercasing let input like " h5000-s2500-l7500 " through; every later
        // letter test assumes uppercase.
        color = color.Trim().ToUpper();
        // Empty or whitespace-only input throws here instead of failing on color[0].
        if (color.Length < 1)
        {
            throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
        }
        // An R prefix goes straight to the RGB parser. If G or B is missing, that parser throws
        // with its own, more specific message.
        if (color[0] == 'R')
        {
            return ParseTypeableRgb(color);
        }
        if (color[0] == 'H')
        {
            // The test is > 0 because index 0 already holds 'H'. The four H forms carry distinct
            // letter pairs (S-L, C-J, C-L, S-V), so well-formed input matches one branch whatever
            // the test order.
            if (color.IndexOf('S') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableRgb.FromRgbScalar(HslConverter.HslToRgb(ParseHsl(color)));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('J') > 0)
            {
                // colorSpaceName reaches only the HCJ and HCL conversions; the HSL and HSV
                // branches do not use it.
                return TypeableRgb.FromRgbScalar(HcjConverter.ToRgb(ParseHcj(color), colorSpaceName, true));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableRgb.FromRgbScalar(HcluvConverter.ToRgb(ParseHcl(color), colorSpaceName, true));
            }
            if (color.IndexOf('S') > 0 && color.IndexOf('V') > 0)
            {
                return TypeableRgb.FromRgbScalar(HsvConverter.HsvToRgb(ParseHsv(color)));
            }
        }
        // Reached for any other first letter, or for an H string without a known letter pair.
        throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
    }

    public static ITypeableHsl ParseAnyIntoTypeableHsl(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        return ParseAnyIntoTypeableHsl(color.Value, colorSpaceName);
    }

    /// <summary>
    /// Same dispatch as ParseAnyIntoTypeableRgb. The HSL branch parses directly with no conversion;
    /// every other source becomes RGB scalar first and then goes through HslConverter.FromRgb.
    /// </summary>
    public static ITypeableHsl ParseAnyIntoTypeableHsl(string color, ColorSpaceName colorSpaceName = default)
    {
        color = color.Trim().ToUpper();
        if (color.Length < 1)
        {
            throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
        }
        if (color[0] == 'R')
        {
            return TypeableHsl.FromHslScalar(HslConverter.FromRgb(ParseRgb(color)));
        }
        if (color[0] == 'H')
        {
            if (color.IndexOf('S') > 0 && color.IndexOf('L') > 0)
            {
                return ParseTypeableHsl(color);
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('J') > 0)
            {
                return TypeableHsl.FromHslScalar(HslConverter.FromRgb(HcjConverter.ToRgb(ParseHcj(color), colorSpaceName, true)));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHsl.FromHslScalar(HslConverter.FromRgb(HcluvConverter.ToRgb(ParseHcl(color), colorSpaceName, true)));
            }
            if (color.IndexOf('S') > 0 && color.IndexOf('V') > 0)
            {
                return TypeableHsl.FromHslScalar(HslConverter.FromRgb(HsvConverter.HsvToRgb(ParseHsv(color))));
            }
        }
        throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
    }

    public static ITypeableHcj ParseAnyIntoTypeableHcj(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        return ParseAnyIntoTypeableHcj(color.Value, colorSpaceName);
    }

    /// <summary>
    /// The HCJ branch parses directly. Other sources are converted with HcjConverter.FromRgb, which
    /// receives no colorSpaceName, so here the parameter matters only in the HCL branch's
    /// HcluvConverter.ToRgb.
    /// </summary>
    public static ITypeableHcj ParseAnyIntoTypeableHcj(string color, ColorSpaceName colorSpaceName = default)
    {
        color = color.Trim().ToUpper();
        if (color.Length < 1)
        {
            throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
        }
        if (color[0] == 'R')
        {
            return TypeableHcj.FromHcjScalar(HcjConverter.FromRgb(ParseRgb(color)));
        }
        if (color[0] == 'H')
        {
            if (color.IndexOf('S') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHcj.FromHcjScalar(HcjConverter.FromRgb(HslConverter.HslToRgb(ParseHsl(color))));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('J') > 0)
            {
                return ParseTypeableHcj(color);
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHcj.FromHcjScalar(HcjConverter.FromRgb(HcluvConverter.ToRgb(ParseHcl(color), colorSpaceName, true)));
            }
            if (color.IndexOf('S') > 0 && color.IndexOf('V') > 0)
            {
                return TypeableHcj.FromHcjScalar(HcjConverter.FromRgb(HsvConverter.HsvToRgb(ParseHsv(color))));
            }
        }
        throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
    }

    public static ITypeableHcl ParseAnyIntoTypeableHcl(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        return ParseAnyIntoTypeableHcl(color.Value, colorSpaceName);
    }

    /// <summary>
    /// Tests run in a different order (S-L, S-V, C-L, C-J), but the letter pairs are distinct, so
    /// results match the other dispatchers. colorSpaceName is passed to HcluvConverter.FromRgb on
    /// every converted branch, and also to HcjConverter.ToRgb for HCJ input.
    /// </summary>
    public static ITypeableHcl ParseAnyIntoTypeableHcl(string color, ColorSpaceName colorSpaceName = default)
    {
        color = color.Trim().ToUpper();
        if (color.Length < 1)
        {
            throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
        }
        if (color[0] == 'R')
        {
            return TypeableHcl.FromHclScalar(HcluvConverter.FromRgb(ParseRgb(color), colorSpaceName));
        }
        if (color[0] == 'H')
        {
            if (color.IndexOf('S') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHcl.FromHclScalar(HcluvConverter.FromRgb(HslConverter.HslToRgb(ParseHsl(color)), colorSpaceName));
            }
            if (color.IndexOf('S') > 0 && color.IndexOf('V') > 0)
            {
                return TypeableHcl.FromHclScalar(HcluvConverter.FromRgb(HsvConverter.HsvToRgb(ParseHsv(color)), colorSpaceName));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('L') > 0)
            {
                return ParseTypeableHcl(color);
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('J') > 0)
            {
                return TypeableHcl.FromHclScalar(HcluvConverter.FromRgb(HcjConverter.ToRgb(ParseHcj(color), colorSpaceName, true), colorSpaceName));
            }
        }
        throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
    }

    public static ITypeableHsv ParseAnyIntoTypeableHsv(ITypeableColor color, ColorSpaceName colorSpaceName)
    {
        return ParseAnyIntoTypeableHsv(color.Value, colorSpaceName);
    }

    /// <summary>
    /// HSV target: direct parse for S-V input; all other forms pass through RGB scalar and
    /// HsvConverter.FromRgb. colorSpaceName matters only in the HCL and HCJ branches.
    /// </summary>
    public static ITypeableHsv ParseAnyIntoTypeableHsv(string color, ColorSpaceName colorSpaceName = default)
    {
        color = color.Trim().ToUpper();
        if (color.Length < 1)
        {
            throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
        }
        if (color[0] == 'R')
        {
            return TypeableHsv.FromHsvScalar(HsvConverter.FromRgb(ParseRgb(color)));
        }
        if (color[0] == 'H')
        {
            if (color.IndexOf('S') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHsv.FromHsvScalar(HsvConverter.FromRgb(HslConverter.HslToRgb(ParseHsl(color))));
            }
            if (color.IndexOf('S') > 0 && color.IndexOf('V') > 0)
            {
                return ParseTypeableHsv(color);
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('L') > 0)
            {
                return TypeableHsv.FromHsvScalar(HsvConverter.FromRgb(HcluvConverter.ToRgb(ParseHcl(color), colorSpaceName, true)));
            }
            if (color.IndexOf('C') > 0 && color.IndexOf('J') > 0)
            {
                return TypeableHsv.FromHsvScalar(HsvConverter.FromRgb(HcjConverter.ToRgb(ParseHcj(color), colorSpaceName, true)));
            }
        }
        throw new InvalidOperationException(string.Format(InvalidColorFormat, color));
    }

    /// <summary>
    /// Expects uppercase letters, since only the ParseAny methods uppercase their input.
    /// </summary>
    public static ITypeableRgb ParseTypeableRgb(string color)
    {
        int r = color.IndexOf('R');
        if (r < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no red.");
        }
        // Searching from r enforces the order R, G, B; "B1-G2-R3" has no G after its R and throws
        // "no green".
        int g = color.IndexOf('G', r);
        if (g < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no green.");
        }
        int b = color.IndexOf('B', g);
        if (b < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no blue.");
        }
        int red = ParseComponent(color, r, g, IntegerMax);
        int green = ParseComponent(color, g, b, IntegerMax);
        // color.Length + 1 stands in for the position of a next letter after a trailing separator,
        // so ParseComponent's "- 2" still yields the last digits. For "R10000-G0-B5000" (length
        // 15, G at 7, B at 10) the parts are "10000", "0" and "5000".
        int blue = ParseComponent(color, b, color.Length + 1, IntegerMax);
        return TypeableRgb.FromTypeableRgb(red, green, blue);
    }

    /// <summary>
    /// Divides by a double IntegerMax, so "R10000-G0-B5000" becomes (1.0, 0.0, 0.5).
    /// </summary>
    public static IRgbScalar ParseRgb(string color)
    {
        ITypeableRgb typeableRgb = ParseTypeableRgb(color);
        double d = IntegerMax;
        return new RgbScalar(typeableRgb.R / d, typeableRgb.G / d, typeableRgb.B / d);
    }

    /// <summary>
    /// Same letter-search pattern as ParseTypeableRgb: each letter is searched from the previous
    /// one's index, so S must follow H and L must follow S.
    /// </summary>
    public static ITypeableHsl ParseTypeableHsl(string color)
    {
        int hue = color.IndexOf('H');
        if (hue < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no hue.");
        }
        int saturation = color.IndexOf('S', hue);
        if (saturation < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no saturation.");
        }
        int lightness = color.IndexOf('L', saturation);
        if (lightness < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no lightness.");
        }
        int h = ParseComponent(color, hue, saturation, IntegerMax);
        int s = ParseComponent(color, saturation, lightness, IntegerMax);
        int l = ParseComponent(color, lightness, color.Length + 1, IntegerMax);
        return TypeableHsl.FromTypeableHsl(h, s, l);
    }

    /// <summary>
    /// Parses to the range-checked integer form first, so the returned components lie between 0 and
    /// 1.
    /// </summary>
    public static IHsl ParseHsl(string color)
    {
        ITypeableHsl typeableHsl = ParseTypeableHsl(color);
        double d = IntegerMax;
        return new Hsl(typeableHsl.H / d, typeableHsl.S / d, typeableHsl.L / d);
    }

    /// <summary>
    /// J is searched after C and marks the last component; its absence is reported as missing
    /// lightness.
    /// </summary>
    public static ITypeableHcj ParseTypeableHcj(string color)
    {
        int hue = color.IndexOf('H');
        if (hue < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no hue.");
        }
        int chroma = color.IndexOf('C', hue);
        if (chroma < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no chroma.");
        }
        int lightness = color.IndexOf('J', chroma);
        if (lightness < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no lightness.");
        }
        int h = ParseComponent(color, hue, chroma, IntegerMax);
        int c = ParseComponent(color, chroma, lightness, IntegerMax);
        int j = ParseComponent(color, lightness, color.Length + 1, IntegerMax);
        return TypeableHcj.FromTypeableHcj(h, c, j);
    }

    /// <summary>
    /// Same integer-to-scalar step as ParseHsl, for H, C and J.
    /// </summary>
    public static IHcj ParseHcj(string color)
    {
        ITypeableHcj typeableHcj = ParseTypeableHcj(color);
        double d = IntegerMax;
        return new Hcj(typeableHcj.H / d, typeableHcj.C / d, typeableHcj.J / d);
    }

    /// <summary>
    /// Same structure as ParseTypeableHcj, with L as the third letter searched after C.
    /// </summary>
    public static ITypeableHcl ParseTypeableHcl(string color)
    {
        int hue = color.IndexOf('H');
        if (hue < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no hue.");
        }
        int chroma = color.IndexOf('C', hue);
        if (chroma < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no chroma.");
        }
        int lightness = color.IndexOf('L', chroma);
        if (lightness < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no lightness.");
        }
        int h = ParseComponent(color, hue, chroma, IntegerMax);
        int c = ParseComponent(color, chroma, lightness, IntegerMax);
        int l = ParseComponent(color, lightness, color.Length + 1, IntegerMax);
        return TypeableHcl.FromTypeableHcl(h, c, l);
    }

    /// <summary>
    /// Same integer-to-scalar step as ParseHsl, for H, C and L.
    /// </summary>
    public static IHcl ParseHcl(string color)
    {
        ITypeableHcl typeableHcl = ParseTypeableHcl(color);
        double d = IntegerMax;
        return new Hcl(typeableHcl.H / d, typeableHcl.C / d, typeableHcl.L / d);
    }

    /// <summary>
    /// V must follow S, which must follow H; each search starts at the previous letter's index.
    /// </summary>
    public static ITypeableHsv ParseTypeableHsv(string color)
    {
        int hue = color.IndexOf('H');
        if (hue < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no hue.");
        }
        int saturation = color.IndexOf('S', hue);
        if (saturation < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no saturation.");
        }
        int value = color.IndexOf('V', saturation);
        if (value < 0)
        {
            throw new InvalidOperationException($"Color '{color}' has no value.");
        }
        int h = ParseComponent(color, hue, saturation, IntegerMax);
        int s = ParseComponent(color, saturation, value, IntegerMax);
        int v = ParseComponent(color, value, color.Length + 1, IntegerMax);
        return TypeableHsv.FromTypeableHsv(h, s, v);
    }

    /// <summary>
    /// Same integer-to-scalar step as ParseHsl, for H, S and V.
    /// </summary>
    public static IHsv ParseHsv(string color)
    {
        ITypeableHsv typeableHsv = ParseTypeableHsv(color);
        double d = IntegerMax;
        return new Hsv(typeableHsv.H / d, typeableHsv.S / d, typeableHsv.V / d);
    }

    /// <summary>
    /// startIndex is a component letter and endIndex the next letter, so the digits start one past
    /// the letter and stop one short of the separator, which gives length endIndex - startIndex -
    /// 2. In "H5000-S2500-L7500", H at 0 and S at 6 give Substring(1, 4) = "5000". int.Parse throws
    /// on an empty or non-numeric slice and on values beyond the int range.
    /// </summary>
    private static int ParseComponent(string color, int startIndex, int endIndex, int max)
    {
        string colorComponent = color.Substring(startIndex + 1, endIndex - startIndex - 2);
        int value = int.Parse(colorComponent);

        // Rejects negative values, so with the check below each component ends up between 0 and
        // max inclusive.
        if (value < 0)
        {
            throw new InvalidOperationException($"The parsed color component {value} is negative.");
        }

        // For max 10000, the value 10000 is accepted and 10001 throws; zero is allowed.
        if (value > max)
        {
            throw new InvalidOperationException($"The parsed color component {value} exceeds the maximum allowed {max}.");
        }

        return value;
    }
}

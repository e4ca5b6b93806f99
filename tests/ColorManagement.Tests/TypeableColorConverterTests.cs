/*
 * Tests the typeable colour codes. Codes built from three integers must parse back to the same
 * integers in their own model. Codes of any model must parse into 16-bit RGB within a small
 * tolerance, and an RGB code must convert to the other models' codes. Malformed or out-of-range
 * codes must throw InvalidOperationException. The ParseAnyInto methods take a code of any model,
 * so these tests also exercise conversion between models, not just text parsing.
 */
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace ColorManagement.Tests;

public class TypeableColorConverterTests
{
    [Theory]
    [InlineData("RGB")]
    [InlineData("HSL")]
    [InlineData("HSV")]
    [InlineData("HCJ")]
    [InlineData("HCL")]
    public void FormattedCodesParseBackIntoTheirOwnModel(string model)
    {
        // The three values differ from each other, so any swap of components shows up. 10000 is
        // the top of the accepted range, since R10001 is rejected further down.
        const int a = 1234, b = 5678, c = 10000;
        string code = model switch
        {
            "RGB" => TypeableColorConverter.FromTypeableRgb(a, b, c).Value,
            "HSL" => TypeableColorConverter.FromTypeableHsl(a, b, c).Value,
            "HSV" => TypeableColorConverter.FromTypeableHsv(a, b, c).Value,
            "HCJ" => TypeableColorConverter.FromTypeableHcj(a, b, c).Value,
            _ => TypeableColorConverter.FromTypeableHcl(a, b, c).Value,
        };
        // The format pairs each letter of the model name with its value and joins the pairs with
        // hyphens: for RGB the code is "R1234-G5678-B10000".
        Assert.Equal($"{model[0]}{a}-{model[1]}{b}-{model[2]}{c}", code);

        (int, int, int) parsed = model switch
        {
            "RGB" => TypeableColorConverter.ParseAnyIntoTypeableRgb(code) is var x ? (x.R, x.G, x.B) : default,
            "HSL" => TypeableColorConverter.ParseAnyIntoTypeableHsl(code) is var y ? (y.H, y.S, y.L) : default,
            "HSV" => TypeableColorConverter.ParseAnyIntoTypeableHsv(code) is var z ? (z.H, z.S, z.V) : default,
            "HCJ" => TypeableColorConverter.ParseAnyIntoTypeableHcj(code) is var u ? (u.H, u.C, u.J) : default,
            _ => TypeableColorConverter.ParseAnyIntoTypeableHcl(code) is var v ? (v.H, v.C, v.L) : default,
        };
        // Parsing a code of its own model must give the integers back exactly, with no rounding
        // through another model.
        Assert.Equal((a, b, c), parsed);
    }

    /// <summary>
    /// A tolerance of 40 out of 65535 absorbs rounding through the model conversions. The second
    /// row shows that lower-case letters and surrounding spaces are accepted. The first and third
    /// rows show that a component of 10000 gives 65535 and one of 5000 gives 32768.
    /// </summary>
    [Theory]
    [InlineData("R10000-G5000-B0", 65535, 32768, 0)]
    [InlineData(" h0-s10000-l5000 ", 65535, 0, 0)]
    [InlineData("H5000-S10000-V5000", 0, 32768, 32768)]
    [InlineData("H4154-C5122-L5646", 13107, 39321, 26214)]
    [InlineData("H1083-C7989-J4671", 58982, 19661, 6554)]
    public void AnyCodeParsesIntoRgb16Bits(string code, int r, int g, int b)
    {
        IRgb16Bits rgb = new TypeableColor(code).ParseAnyIntoRgb16Bits();
        Assert.InRange(rgb.R, r - 40, r + 40);
        Assert.InRange(rgb.G, g - 40, g + 40);
        Assert.InRange(rgb.B, b - 40, b + 40);
    }

    [Fact]
    public void RgbCodeParsesIntoTheOtherModels()
    {
        const string code = "R2000-G6000-B4000";
        // Traced: r 0.2, g 0.6, b 0.4 give max 0.6, min 0.2 and spread 0.4. Lightness is (0.6 +
        // 0.2) / 2 = 0.4 and HSL saturation is 0.4 / 0.8 = 0.5. Green is the maximum, so hue is 60
        // × (0.2 / 0.4 + 2) = 150 degrees, and 150 / 360 gives 4167. HSV value is 0.6 and its
        // saturation is 0.4 / 0.6, which gives 6667.
        Assert.Equal("H4167-S5000-L4000", TypeableColorConverter.ParseAnyIntoTypeableHsl(code).ToString());
        Assert.Equal("H4167-S6667-V6000", TypeableColorConverter.ParseAnyIntoTypeableHsv(code).ToString());
        Assert.Equal("H4154-C5122-L5646", TypeableColorConverter.ParseAnyIntoTypeableHcl(code).ToString());

        // No exact HCJ string is asserted. Instead the HCJ code is parsed back to RGB and must
        // land within 10 of each original component.
        string hcj = TypeableColorConverter.ParseAnyIntoTypeableHcj(code).ToString();
        var back = TypeableColorConverter.ParseAnyIntoTypeableRgb(hcj);
        Assert.InRange(back.R, 1990, 2010);
        Assert.InRange(back.G, 5990, 6010);
        Assert.InRange(back.B, 3990, 4010);
    }

    /// <summary>
    /// The rows cover an empty code, unknown letters, only two components, and a component one
    /// above 10000.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("X1-Y2-Z3")]
    [InlineData("H1-S2")]
    [InlineData("R10001-G0-B0")]
    public void InvalidCodesAreRejected(string code)
    {
        Assert.Throws<InvalidOperationException>(() => TypeableColorConverter.ParseAnyIntoTypeableRgb(code));
    }
}

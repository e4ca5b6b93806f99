/*
 * Tests the parsing of image sizes and integer lists, where a "K" suffix means times 960, and the
 * form of CryptoRandom's output.
 */
using Got.Libraries;

namespace Lanralor.Tests;

public class ParsingTests
{
    /// <summary>
    /// "2K" and "2k" both give 2 × 960 = 1920; zero passes only when allowed.
    /// </summary>
    [Theory]
    [InlineData("2K", false, 1920)]
    [InlineData("2k", false, 1920)]
    [InlineData("1234", false, 1234)]
    [InlineData("0", true, 0)]
    public void ImageSizesReadKAsTimes960(string text, bool allowValueZero, int expected)
    {
        Assert.Equal(expected, ImageSizeParser.Parse(text, 100, 65000, allowValueZero, "Width"));
    }

    /// <summary>
    /// With bounds 100 to 65000, "99" and a disallowed "0" fail the range check, while text that
    /// isn't a number fails to parse.
    /// </summary>
    [Theory]
    [InlineData("abc", typeof(FormatException))]
    [InlineData("99", typeof(InvalidOperationException))]
    [InlineData("0", typeof(InvalidOperationException))]
    [InlineData("", typeof(ArgumentOutOfRangeException))]
    public void BadImageSizesAreRejected(string text, Type expectedException)
    {
        Assert.Throws(expectedException, () => ImageSizeParser.Parse(text, 100, 65000, false, "Width"));
    }

    /// <summary>
    /// Items are trimmed and empty ones skipped, so " 8K, 4K ,, 2K " gives 7680, 3840, 1920. Empty
    /// text falls back to "1K", or 960.
    /// </summary>
    [Theory]
    [InlineData(" 8K, 4K ,, 2K ", new[] { 7680, 3840, 1920 })]
    [InlineData("", new[] { 960 })]
    public void IntegerListsTrimAndSkipEmptyItemsOrUseTheDefault(string text, int[] expected)
    {
        Assert.Equal(expected, IntegerList.Parse(text, "1K", 100, 65000, false, false, 3, "Widths"));
    }

    /// <summary>
    /// A list of only empty items, four items where 3 is passed, or a bad item each throw.
    /// </summary>
    [Theory]
    [InlineData(", ,")]
    [InlineData("1K, 2K, 3K, 4K")]
    [InlineData("1K, x")]
    public void BadIntegerListsAreRejected(string text)
    {
        Assert.ThrowsAny<Exception>(() => IntegerList.Parse(text, "1K", 100, 65000, false, false, 3, "Widths"));
    }

    [Fact]
    public void RandomHexTextHasEvenLengthInUpperCase()
    {
        // Five yields six hex digits, per the regex below.
        var text = CryptoRandom.GetHexText(5);

        Assert.Matches("^[0-9A-F]{6}$", text);
        Assert.InRange(CryptoRandom.GetReal(), 0.0, 0.9999999999);
    }
}

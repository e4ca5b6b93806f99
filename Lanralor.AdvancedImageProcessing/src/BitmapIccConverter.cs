using System.Windows.Media;
using System.Windows.Media.Imaging;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.AdvancedImageProcessing;

public static class BitmapIccConverter
{
    /// <summary>
    /// Takes a WPF bitmap in any pixel format and returns the colours recalculated from the source
    /// ICC profile to the target one, as a 16-bit-per-channel ImageSharp image. Its name differs
    /// from the ImageSharp overload's, so that calling that one needs no WPF type (Mono lacks WPF).
    /// </summary>
    public static Image<Rgb48> ConvertBitmapBetweenIccProfilesToImageSharp48(BitmapSource sourceImage, Uri sourceIccProfileUri, Uri targetIccProfileUri)
    {
        return sourceImage.ConvertBetweenIccProfiles48(sourceIccProfileUri, targetIccProfileUri).ToImageSharp48();
    }

    public static Image<Rgb48> ConvertBetweenIccProfilesToImageSharp48(this Image<Rgb48> image,
        Uri sourceIccProfileUri, Uri targetIccProfileUri)
    {
        // The image goes through WPF and back because the profile conversion here is done only by
        // WPF's ColorConvertedBitmap.
        return image.ToBitmapSourceRgba64().ConvertBetweenIccProfiles48(sourceIccProfileUri, targetIccProfileUri).ToImageSharp48();
    }

    private static BitmapSource ConvertBetweenIccProfiles48(this BitmapSource sourceImage, Uri sourceIccProfileUri, Uri targetIccProfileUri)
    {
        // The output format is taken from this converted source, so the profile conversion runs at
        // 16 bits per channel; the alpha channel is dropped only afterwards.
        sourceImage = sourceImage.ConvertPixelFormatToRgba64();
        return new ColorConvertedBitmap(sourceImage, new ColorContext(sourceIccProfileUri), new ColorContext(targetIccProfileUri), sourceImage.Format)
            .ConvertPixelFormatToRgb48();
    }
}

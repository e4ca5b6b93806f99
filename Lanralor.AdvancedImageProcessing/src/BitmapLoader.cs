/*
 * Loads WPF bitmaps from files and moves pixel data between WPF BitmapSource and ImageSharp
 * images, changing pixel formats along the way. Every bitmap produced here is frozen. Format
 * changes go through FormatConvertedBitmap, and conversion to ImageSharp copies the raw bytes, so
 * the bitmap's format must already match the target pixel type.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.AdvancedImageProcessing;

public static class BitmapLoader
{
    public static BitmapSource GetBitmapFromFile(string imageFilePath)
    {
        // Only the first frame is read, and PreservePixelFormat keeps the file's own format, so
        // callers convert it afterwards.
        var image = BitmapDecoder.Create(new Uri(imageFilePath), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None).Frames[0];
        image.Freeze();
        return image;
    }
    
    public static BitmapSource ConvertPixelFormatToRgba64(this BitmapSource image)
    { 
        return image.ConvertPixelFormat(PixelFormats.Rgba64);
    }

    public static BitmapSource ConvertPixelFormatToRgb48(this BitmapSource image)
    { 
        return image.ConvertPixelFormat(PixelFormats.Rgb48);
    }

    public static BitmapSource ConvertPixelFormatToPbgra32(this BitmapSource image)
    { 
        return image.ConvertPixelFormat(PixelFormats.Pbgra32);
    }

    public static BitmapSource ConvertPixelFormat(this BitmapSource image, PixelFormat pixelFormat)
    {
        var convertedImage = new FormatConvertedBitmap();
        convertedImage.BeginInit();
        convertedImage.Source = image;
        convertedImage.DestinationFormat = pixelFormat;
        convertedImage.EndInit();
        convertedImage.Freeze();
        return convertedImage;
    }

    public static Image<Rgb48> ToImageSharp48(this BitmapSource image)
    {
        // The bytes are taken in the bitmap's current format, so it should already be Rgb48, six
        // bytes per pixel.
        return SixLabors.ImageSharp.Image.LoadPixelData<Rgb48>(image.ToPixelBuffer(), image.PixelWidth, image.PixelHeight);
    }
    
    public static Image<Rgba32> ToImageSharp32(this BitmapSource image)
    {
        // Likewise the bitmap should already hold four bytes per pixel in R, G, B, A order.
        return SixLabors.ImageSharp.Image.LoadPixelData<Rgba32>(image.ToPixelBuffer(), image.PixelWidth, image.PixelHeight);
    }

    public static byte[] ToPixelBuffer(this BitmapSource image)
    {
        // Stride is counted in whole bytes, so formats such as 1-bit ones are refused.
        if (image.Format.BitsPerPixel % 8 != 0)
        {
            throw new InvalidOperationException($"The pixels can't be retrieved for the pixel format \"{image.Format.BitsPerPixel}\"");
        }
        // Rows are packed without padding, so a 100-pixel-wide Rgb48 image gives 100 * 48 / 8 =
        // 600 bytes per row.
        var stride = image.PixelWidth * image.Format.BitsPerPixel / 8;
        var pixels = new byte[stride * image.PixelHeight];
        image.CopyPixels(pixels, stride, 0);
        return pixels;
    }

    public static BitmapSource ToBitmapSourceRgb48(this Image<Rgb48> image)
    {
        // Three 16-bit channels make six bytes, so a 10-pixel-wide image has a stride of 60 bytes.
        const int pixelSize = 6;
        var stride = image.Width*pixelSize;
        var pixelData = new byte[image.Height*stride];
        image.CopyPixelDataTo(pixelData);
        var imageSource = BitmapSource.Create(image.Width, image.Height, 96, 96, PixelFormats.Rgb48, null, pixelData, stride);
        imageSource.Freeze();
        return imageSource;
    }
    
    public static BitmapSource ToBitmapSourceRgba64(this Image<Rgb48> image)
    {
        return image.ToBitmapSourceRgb48().ConvertPixelFormatToRgba64();
    }
    
    public static BitmapSource ToBitmapSourcePbgra32(this Image<Rgb48> image)
    {
        return image.ToBitmapSourceRgb48().ConvertPixelFormatToPbgra32();
    }
}

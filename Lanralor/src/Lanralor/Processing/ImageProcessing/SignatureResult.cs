/*
 * Pairs an Rgb48 image with its SignatureColors; disposing the result also disposes the image, so
 * it owns the image once constructed.
 */
namespace Lanralor.Processing.ImageProcessing
{
    using Lanralor.Processing.Libraries;
    using SixLabors.ImageSharp;
    using SixLabors.ImageSharp.PixelFormats;

    public class SignatureResult : DisposableObject
    {
        public SignatureResult(Image<Rgb48> image, SignatureColors signatureColors)
        {
            this.Image = image;
            this.SignatureColors = signatureColors;
        }

        public readonly Image<Rgb48> Image;

        public readonly SignatureColors SignatureColors;

        /// <summary>
        /// Only the image is released here, so Image must not be used after this result is
        /// disposed.
        /// </summary>
        public override void Disposing()
        {
            this.Image.Dispose();
        }
    }
}

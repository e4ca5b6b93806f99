using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// The color the color extractor gave the pixel.
    /// </summary>
    public readonly struct ExtractedColorPixelStore
    {
        public readonly ExtractedColor ExtractedColor;

        public ExtractedColorPixelStore(ExtractedColor extractedColor)
        {
            ExtractedColor = extractedColor;
        }
    }
}

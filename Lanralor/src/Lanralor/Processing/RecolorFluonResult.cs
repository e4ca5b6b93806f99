using System.Drawing;
using Lanralor.Processing.ImageProcessing;

namespace Lanralor.Processing
{
    /// <summary>
    /// What one recoloring pass produced: the bitmap to show and the 16-bit pixels to save. Each
    /// is null when the pass was asked not to build it.
    /// </summary>
    public class RecolorFluonResult
    {
        public Bitmap? ImageToDisplay { get; }

        public PngImageData? ImageToSave { get; }

        public RecolorFluonResult(Bitmap? imageToDisplay, PngImageData? imageToSave)
        {
            ImageToDisplay = imageToDisplay;
            ImageToSave = imageToSave;
        }
    }
}

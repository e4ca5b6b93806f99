using System.Drawing;
using Lanralor.Dependz;

namespace Lanralor.Processing
{
    /// <summary>
    /// The outcome of a generation: the palette it was colored with, the frame data, the image to
    /// display (null when none was built) and the folder of the genart files.
    /// </summary>
    public class FluonResult
    {
        public IPalette Palette { get; }
        public FluonFrame FluonFrame { get; }
        public Image? ImageToDisplay { get; private set; }
        public string GenartFolder { get; }

        public int RenderWidth => FluonFrame.RenderWidth;
        public int RenderHeight => FluonFrame.RenderHeight;

        public FluonResult(IPalette palette, FluonFrame fluonFrame, Image? imageToDisplay, string genartFolder)
        {
            Palette = palette;
            FluonFrame = fluonFrame;
            ImageToDisplay = imageToDisplay;
            GenartFolder = genartFolder;
        }

        /// <summary>
        /// Releases the per-pixel arrays and the display image; the sizes stay readable.
        /// </summary>
        public void Clear()
        {
            FluonFrame.ClearReducedMdns();
            FluonFrame.ClearReducedScalars();
            FluonFrame.ClearReducedColors();
            FluonFrame.ClearExtractedColors();
            ImageToDisplay?.Dispose();
            ImageToDisplay = null;
        }
    }
}

using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Processing.ImageProcessing;

namespace Lanralor.Processing
{
    /// <summary>
    /// The per-pixel data of one rendered frame, indexed [row, column], from the generation pass
    /// to the extracted colors. Every extracted color starts as the skip-render color, so the
    /// columns that are skipped keep that color. A cleared array is null.
    /// </summary>
    public class FluonFrame
    {
        public int RenderWidth { get; }
        public int RenderHeight { get; }
        public double StratumWidth { get; }
        public double StratumHeight { get; }

        public ReducedMdnPixelStore[,]? ReducedMdns { get; private set; }
        public ReducedScalarPixelStore[,]? ReducedScalars { get; private set; }
        public ReducedColorPixelStore[,]? ReducedColors { get; private set; }
        public ExtractedColorPixelStore[,]? ExtractedColors { get; private set; }

        /// <summary>
        /// The average of the colors of the rendered pixels only.
        /// </summary>
        public AreaAverageColor FrameAverageColor { get; } = new AreaAverageColor(null);

        /// <summary>
        /// The bounds the color reducers used for this frame: computed or manual, as the
        /// configuration chose.
        /// </summary>
        public double ComputedReducedScalarMin { get; private set; }
        public double ComputedReducedScalarMid { get; private set; }
        public double ComputedReducedScalarMax { get; private set; }

        public FluonFrame(IFluonConfiguration fluonConfiguration, int renderWidth, int renderHeight, double stratumWidth, double stratumHeight)
        {
            RenderWidth = renderWidth;
            RenderHeight = renderHeight;
            StratumWidth = stratumWidth;
            StratumHeight = stratumHeight;
            ReducedMdns = new ReducedMdnPixelStore[renderHeight, renderWidth];
            ReducedScalars = new ReducedScalarPixelStore[renderHeight, renderWidth];
            ReducedColors = new ReducedColorPixelStore[renderHeight, renderWidth];
            ExtractedColors = new ExtractedColorPixelStore[renderHeight, renderWidth];
            var colorForSkipRender = new ExtractedColorPixelStore(new ExtractedColor(PixelRgbColor.FromRgb16Bits(fluonConfiguration.ColorForSkipRenderAsRgb)));
            for (var row = 0; row < renderHeight; row++)
            {
                for (var column = 0; column < renderWidth; column++)
                {
                    ExtractedColors[row, column] = colorForSkipRender;
                }
            }
        }

        public void SetReducedScalarBounds(IFluonConfiguration fluonConfiguration, bool isAnimation, double computedReducedScalarMin, double computedReducedScalarMax)
        {
            (_, ComputedReducedScalarMin, ComputedReducedScalarMid, ComputedReducedScalarMax) = FluonEngineColorReducer.GetReducedScalarBounds(fluonConfiguration, isAnimation, computedReducedScalarMin, computedReducedScalarMax);
        }

        public void ClearReducedMdns() => ReducedMdns = null;

        public void ClearReducedScalars() => ReducedScalars = null;

        public void ClearReducedColors() => ReducedColors = null;

        public void ClearExtractedColors() => ExtractedColors = null;
    }
}

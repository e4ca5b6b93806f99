using Lanralor.Dependz.Color;

namespace Lanralor.Processing.ImageProcessing
{
    /// <summary>
    /// Averages the colors added to it, over all pixels and over the chromatic pixels only (those
    /// whose channels spread by at least ChromaticPixelChromaMin of the full scale). It also
    /// carries the chromatic color of a wider area, such as the whole frame, given at
    /// construction.
    /// </summary>
    public class AreaAverageColor
    {
        public const double ChromaticPixelChromaMin = 0.1;

        private long SumR, SumG, SumB, Count;
        private long ChromaticSumR, ChromaticSumG, ChromaticSumB, ChromaticCount;

        /// <summary>
        /// The chromatic color given at construction; null when none was given.
        /// </summary>
        public PixelRgbColor? ChromaticColor { get; }

        public AreaAverageColor(PixelRgbColor? chromaticColor)
        {
            ChromaticColor = chromaticColor;
        }

        public void AddPixelColor(PixelRgbColor color)
        {
            AddPixelColor(color.R, color.G, color.B);
        }

        public void AddPixelColor(ushort r, ushort g, ushort b)
        {
            SumR += r;
            SumG += g;
            SumB += b;
            Count++;
            var chroma = Math.Max(r, Math.Max(g, b)) - Math.Min(r, Math.Min(g, b));
            if (chroma >= ChromaticPixelChromaMin * ushort.MaxValue)
            {
                ChromaticSumR += r;
                ChromaticSumG += g;
                ChromaticSumB += b;
                ChromaticCount++;
            }
        }

        /// <summary>
        /// Black when no pixel was added.
        /// </summary>
        public PixelRgbColor GetAllPixelsAverageColor()
        {
            return GetAverage(SumR, SumG, SumB, Count);
        }

        /// <summary>
        /// Falls back to the average of all pixels when none of them is chromatic.
        /// </summary>
        public PixelRgbColor GetChromaticPixelsAverageColor()
        {
            return ChromaticCount > 0 ? GetAverage(ChromaticSumR, ChromaticSumG, ChromaticSumB, ChromaticCount) : GetAllPixelsAverageColor();
        }

        private static PixelRgbColor GetAverage(long sumR, long sumG, long sumB, long count)
        {
            if (count <= 0)
            {
                return PixelRgbColor.FromRgb16Bits(0, 0, 0);
            }

            return PixelRgbColor.FromRgb16Bits((ushort)((sumR + count / 2) / count), (ushort)((sumG + count / 2) / count), (ushort)((sumB + count / 2) / count));
        }
    }
}

using Lanralor.Dependz;
using Lanralor.Dependz.Color;

namespace Lanralor.Processing
{
    /// <summary>
    /// Antialiases a pixel from the block of BlockWidth x BlockWidth pixels centred on it (cut at
    /// the image edges). When at least SkipWhenPixelsBelowColorDistance neighbours are closer
    /// than ColorDistance to the pixel's color, the pixel keeps its color. Otherwise it takes the
    /// block color nearest to the block's average color, so the result is always one of the
    /// colors already extracted from the palette. Distances are RGB distances scaled to [0...1].
    /// </summary>
    public class AntialiasingEngine
    {
        private readonly IAntialiasingConfiguration AntialiasingConfiguration;
        private readonly int RenderWidth;
        private readonly int RenderHeight;
        private readonly ExtractedColorPixelStore[,] ExtractedColors;

        public AntialiasingEngine(IAntialiasingConfiguration antialiasingConfiguration, int renderWidth, int renderHeight, ExtractedColorPixelStore[,] extractedColors)
        {
            AntialiasingConfiguration = antialiasingConfiguration;
            RenderWidth = renderWidth;
            RenderHeight = renderHeight;
            ExtractedColors = extractedColors;
        }

        public PixelRgbColor ForPixel(int row, int column)
        {
            var color = ExtractedColors[row, column].ExtractedColor.Color;
            var half = AntialiasingConfiguration.BlockWidth / 2;
            var rowStart = Math.Max(row - half, 0);
            var rowEnd = Math.Min(row + half, RenderHeight - 1);
            var columnStart = Math.Max(column - half, 0);
            var columnEnd = Math.Min(column + half, RenderWidth - 1);
            var closeNeighbours = 0;
            double sumR = 0.0, sumG = 0.0, sumB = 0.0;
            for (var r = rowStart; r <= rowEnd; r++)
            {
                for (var c = columnStart; c <= columnEnd; c++)
                {
                    var neighbour = ExtractedColors[r, c].ExtractedColor.Color;
                    sumR += neighbour.R;
                    sumG += neighbour.G;
                    sumB += neighbour.B;
                    if ((r != row || c != column) && GetColorDistance(color, neighbour) < AntialiasingConfiguration.ColorDistance)
                    {
                        closeNeighbours++;
                    }
                }
            }

            if (closeNeighbours >= AntialiasingConfiguration.SkipWhenPixelsBelowColorDistance)
            {
                return color;
            }

            var count = (rowEnd - rowStart + 1) * (columnEnd - columnStart + 1);
            var average = PixelRgbColor.FromRgb16Bits((ushort)Math.Round(sumR / count), (ushort)Math.Round(sumG / count), (ushort)Math.Round(sumB / count));
            var nearest = color;
            var nearestDistance = double.MaxValue;
            for (var r = rowStart; r <= rowEnd; r++)
            {
                for (var c = columnStart; c <= columnEnd; c++)
                {
                    var neighbour = ExtractedColors[r, c].ExtractedColor.Color;
                    var distance = GetColorDistance(average, neighbour);
                    if (distance < nearestDistance)
                    {
                        nearest = neighbour;
                        nearestDistance = distance;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Euclidean distance of the 16-bit channels, divided by the distance from black to white.
        /// </summary>
        private static double GetColorDistance(PixelRgbColor color1, PixelRgbColor color2)
        {
            double dr = color1.R - color2.R;
            double dg = color1.G - color2.G;
            double db = color1.B - color2.B;
            return Math.Sqrt(dr * dr + dg * dg + db * db) / (ushort.MaxValue * Math.Sqrt(3.0));
        }
    }
}

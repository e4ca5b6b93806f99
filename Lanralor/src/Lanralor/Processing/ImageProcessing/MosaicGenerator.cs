using Got.Libraries;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.Processing.ImageProcessing
{
    /// <summary>
    /// Cuts an image into a grid of equal tiles and lays them out again in a random order. The
    /// tiles have whole pixel sizes, so the mosaic drops the right and bottom pixels that don't
    /// fill a tile.
    /// </summary>
    public static class MosaicGenerator
    {
        /// <summary>
        /// The configuration records, for each tile, its place in the image (ordered) and its place
        /// in the mosaic (random).
        /// </summary>
        public static Image<Rgb48> Generate(Image<Rgb48> image, int rows, int columns, out MosaicConfiguration mosaicConfiguration)
        {
            var tileWidth = image.Width / columns;
            var tileHeight = image.Height / rows;
            var tileCount = rows * columns;
            // Fisher-Yates shuffle of the tile places.
            var places = Enumerable.Range(0, tileCount).ToArray();
            for (var i = tileCount - 1; i > 0; i--)
            {
                var j = MathLib.RandomInt(0, i + 1);
                (places[i], places[j]) = (places[j], places[i]);
            }

            mosaicConfiguration = new MosaicConfiguration(rows, columns);
            for (var i = 0; i < tileCount; i++)
            {
                mosaicConfiguration.SetTile(new MosaicTileCoordinates(i / columns, i % columns, places[i] / columns, places[i] % columns));
            }

            var mosaic = new Image<Rgb48>(tileWidth * columns, tileHeight * rows);
            var tiles = mosaicConfiguration.Tiles;
            image.ProcessPixelRows(mosaic, (sourceAccessor, mosaicAccessor) =>
            {
                foreach (var tile in tiles)
                {
                    for (var y = 0; y < tileHeight; y++)
                    {
                        var sourceRow = sourceAccessor.GetRowSpan(tile.OrderedRow * tileHeight + y).Slice(tile.OrderedColumn * tileWidth, tileWidth);
                        var mosaicRow = mosaicAccessor.GetRowSpan(tile.RandomRow * tileHeight + y).Slice(tile.RandomColumn * tileWidth, tileWidth);
                        sourceRow.CopyTo(mosaicRow);
                    }
                }
            });

            return mosaic;
        }

        /// <summary>
        /// The size of the mosaic of this image resized to about the given width, such that every
        /// tile still has whole pixel sizes and keeps its aspect ratio.
        /// </summary>
        public static (int Width, int Height) GetAlignedSize(Image<Rgb48> image, int rows, int columns, int width)
        {
            var sourceTileWidth = image.Width / columns;
            var sourceTileHeight = image.Height / rows;
            var tileWidth = width / columns;
            var tileHeight = MathLib.RoundInt((double)tileWidth * sourceTileHeight / sourceTileWidth);
            return (tileWidth * columns, tileHeight * rows);
        }
    }
}

/*
 * Holds a width, a height and a flat Rgb48 array of width*height pixels, allocated in the
 * constructor with default values.
 */
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.Processing.ImageProcessing
{
	public class PngImageData
	{
		public int Width { get; }

		public int Height { get; }

		public Rgb48[] Pixels { get; }

		public PngImageData(int width, int height)
		{
			this.Width = width;
			this.Height = height;
			this.Pixels = new Rgb48[this.Width * this.Height];
		}
	}
}

namespace Lanralor.Dependz.Color
{
    /// <summary>
    /// The colour a colour extractor gives a pixel. When it comes from a palette, the scalar and
    /// the palette index it was taken at are kept too; otherwise the index is -1.
    /// </summary>
    public readonly struct ExtractedColor
    {
        public PixelRgbColor Color { get; }

        public double Scalar { get; }

        public int PaletteIndex { get; }

        public ExtractedColor( PixelRgbColor color )
            : this( color, 0, -1 )
        {
        }

        public ExtractedColor( PixelRgbColor color, double scalar, int paletteIndex )
        {
            Color = color;
            Scalar = scalar;
            PaletteIndex = paletteIndex;
        }
    }
}

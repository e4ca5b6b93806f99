using ColorManagement.ColorModels;
using Got.Libraries;

namespace Lanralor.Dependz.Color
{
    /// <summary>
    /// The colour of one pixel, with 16-bit channels; the 8-bit channels keep the high byte.
    /// </summary>
    public readonly struct PixelRgbColor
    {
        public ushort R { get; }

        public ushort G { get; }

        public ushort B { get; }

        public byte R8Bits => (byte)( R >> 8 );

        public byte G8Bits => (byte)( G >> 8 );

        public byte B8Bits => (byte)( B >> 8 );

        private PixelRgbColor( ushort r, ushort g, ushort b )
        {
            R = r;
            G = g;
            B = b;
        }

        public static PixelRgbColor FromRgb16Bits( ushort r, ushort g, ushort b ) => new PixelRgbColor( r, g, b );

        public static PixelRgbColor FromRgb16Bits( IRgb16Bits rgb ) => new PixelRgbColor( rgb.R, rgb.G, rgb.B );

        /// <summary>
        /// Copies each byte into both halves, as Rgb16Bits does, so 255 becomes 65535.
        /// </summary>
        public static PixelRgbColor FromRgb8Bits( byte r, byte g, byte b )
            => new PixelRgbColor( (ushort)( ( r << 8 ) + r ), (ushort)( ( g << 8 ) + g ), (ushort)( ( b << 8 ) + b ) );

        public static PixelRgbColor FromRgbScalar( double r, double g, double b )
            => new PixelRgbColor( ColorLib.ScalarToRgb16Bits( r ), ColorLib.ScalarToRgb16Bits( g ), ColorLib.ScalarToRgb16Bits( b ) );

        public static PixelRgbColor FromRgbScalar( IRgbScalar rgb ) => FromRgbScalar( rgb.R, rgb.G, rgb.B );

        public IRgbScalar ToRgbScalar() => RgbScalar.FromRgb16Bits( R, G, B );
    }
}

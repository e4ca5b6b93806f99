using Got.Libraries;

namespace Lanralor.Dependz.Contexts
{
    /// <summary>
    /// Places a pixel on the stratum. The stratum is centred on the domain origin: column 0 is at
    /// its left edge and row 0 at its top edge, so StratumY grows upward while rows grow downward.
    /// Each pixel stands for the centre of its cell; for a stratum 4 wide rendered 4 pixels wide,
    /// the columns sit at -1.5, -0.5, 0.5 and 1.5.
    /// </summary>
    public class PixelContext : IPixelContext
    {
        public int Column { get; }

        public int Row { get; }

        public double StratumX { get; }

        public double StratumY { get; }

        public double StratumXCenterFraction { get; }

        public double StratumYCenterFraction { get; }

        public double StratumWidthPixelDistance { get; }

        public double StratumHeightPixelDistance { get; }

        public double SmallestDistanceBetweenPixels { get; }

        public PixelContext( double stratumWidth, double stratumHeight, int renderWidth, int renderHeight, int column, int row )
        {
            Column = column;
            Row = row;
            StratumWidthPixelDistance = stratumWidth / renderWidth;
            StratumHeightPixelDistance = stratumHeight / renderHeight;
            SmallestDistanceBetweenPixels = MathLib.Lowest( StratumWidthPixelDistance, StratumHeightPixelDistance );
            StratumX = ( column + 0.5 ) * StratumWidthPixelDistance - stratumWidth / 2;
            StratumY = stratumHeight / 2 - ( row + 0.5 ) * StratumHeightPixelDistance;
            // Fractions of the stratum size, from -0.5 at one edge to 0.5 at the other.
            StratumXCenterFraction = StratumX / stratumWidth;
            StratumYCenterFraction = StratumY / stratumHeight;
        }
    }
}

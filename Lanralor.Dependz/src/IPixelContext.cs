namespace Lanralor.Dependz;

// This interface has the properties required to render a pixel
public interface IPixelContext {
    int Column { get; }   //Image pixel coordinates of first pixel in group
    int Row { get; }
    double StratumX { get; }  //Strataum point coordinates for this pixel
    double StratumY { get; }
    /// <summary>
    /// Position within the stratum as a fraction, measured from its center.
    /// </summary>
    double StratumXCenterFraction { get; }
    double StratumYCenterFraction { get; }
    double StratumWidthPixelDistance { get; }
    double StratumHeightPixelDistance { get; }
    /// <summary>
    /// Step size that scripts can use when sampling near a pixel.
    /// </summary>
    double SmallestDistanceBetweenPixels { get; }
}

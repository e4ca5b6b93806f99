/*
 * Builds a monotone cubic curve through (0, 0), three validated interior points and (1, 1), and
 * evaluates it on [0, 1]. Validate runs before the padding, so the inner interpolator always
 * receives five points with strictly increasing X.
 */
using System;
using System.Collections.Generic;

namespace ColorManagement.Interpolation
{
  public class ThreePointUnitaryInterpolator
  {
    public const int NumberOfPoints = 3;
    private readonly MonotoneCubicInterpolation Mci;

    public ThreePointUnitaryInterpolator( IList<CurvePoint> curvePoints )
    {
      Validate( curvePoints );
      var extendedPoints = new List<CurvePoint>();
      extendedPoints.Add( new CurvePoint( 0, 0 ) );
      extendedPoints.AddRange( curvePoints );
      extendedPoints.Add( new CurvePoint( 1, 1 ) );
      Mci = new MonotoneCubicInterpolation( extendedPoints );
    }

    /// <summary>
    /// Every X must lie strictly inside (0, 1) and increase from point to point. Every Y must also
    /// lie strictly inside (0, 1), but Y values need not increase.
    /// </summary>
    public static void Validate( IList<CurvePoint> curvePoints )
    {
      if ( curvePoints.Count != NumberOfPoints )
      {
        throw new InvalidOperationException( $"CurvePoints.Count != {NumberOfPoints}" );
      }
      if ( curvePoints[ 0 ].X <= 0 || curvePoints[ 0 ].X >= 1 )
      {
        throw new InvalidOperationException( "CurvePoints[ 0 ].X <= 0 || CurvePoints[ 0 ].X >= 1" );
      }
      if ( curvePoints[ 0 ].Y <= 0 || curvePoints[ 0 ].Y >= 1 )
      {
        throw new InvalidOperationException( "CurvePoints[ 0 ].Y <= 0 || CurvePoints[ 0 ].Y >= 1" );
      }
      if ( curvePoints[ curvePoints.Count - 1 ].X >= 1 )
      {
        throw new InvalidOperationException( "CurvePoints[ Count - 1 ].X >= 1" );
      }
      double previousX = curvePoints[ 0 ].X;
      for ( int i = 1; i < curvePoints.Count; ++i )
      {
        var cp = curvePoints[ i ];
        if ( cp.X <= previousX )
        {
          throw new InvalidOperationException( "curvePoint.X <= previousX" );
        }
        if ( cp.Y <= 0 || cp.Y >= 1 )
        {
          throw new InvalidOperationException( "curvePoint.Y <= 0 || curvePoint.Y >= 1" );
        }
        previousX = cp.X;
      }
    }

    /// <summary>
    /// Example: interior points (0.25, 0.2), (0.5, 0.5) and (0.75, 0.8) make GetY(0.5) return 0.5,
    /// because an x that falls on a knot yields that knot's Y.
    /// </summary>
    public double GetY( double x )
    {
      if ( x < 0 || x > 1 )
      {
        throw new InvalidOperationException( "Can't interpolate a number outside [0...1]" );
      }
      return Mci.GetInterpolatedY( x );
    }
  }
}

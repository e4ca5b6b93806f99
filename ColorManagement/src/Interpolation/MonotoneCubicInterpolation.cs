using System;
using System.Collections.Generic;
using Got.Libraries;

namespace ColorManagement.Interpolation
{
  /// <summary>
  /// Source: https://en.wikipedia.org/wiki/Monotone_cubic_interpolation#Unitary_method
  /// Note: I made some changes to the algorithm (e.g. taking care of "horizontal" interpolations).
  /// </summary>

  public class MonotoneCubicInterpolation
  {
    // To do processing a list of points must have at least this size 
    public const int MinimumNumberOfPoints = 3;

    // Points that must be interpolated and used to approximate C2-smoothed curves, being monotone everywhere 
    private readonly IList<CurvePoint> Points;

    // This value is updated when initializing and represent slopes 
    private double[] Ms;

    // Constructor 
    public MonotoneCubicInterpolation( IList<CurvePoint> points )
    {
      // The list is kept by reference, but the slopes are computed only once here, so editing the
      // list later would leave Ms stale.
      Points = points;
      Initialize( points );
    }

    // Get interpolated Y from the points collection for a given X value 
    public double GetInterpolatedY( double x )
    {
      return GetInterpolatedValue( x );
    }

    /// <summary>
    /// Procedure very much as described in the Wikipedia and in the paper.
    /// </summary>
    private void Initialize( IList<CurvePoint> points )
    {
      // https://en.wikipedia.org/wiki/Monotone_cubic_interpolation#Unitary_method
      if ( points == null || points.Count < MinimumNumberOfPoints )
      {
        throw new ArgumentOutOfRangeException( nameof( points ), $"At least {MinimumNumberOfPoints} points must be specified." );
      }

      // n points give n-1 intervals, hence the n-1 sized per-interval arrays and n tangents.
      int n = points.Count;

      Ms = new double[ n ];
      double[] es = new double[ n - 1 ];
      double[] hs = new double[ n - 1 ];
      double[] ss = new double[ n - 1 ];
      double[] taus = new double[ n - 1 ];
      double[] alphas = new double[ n - 1 ];

      // X must strictly increase: an equal X gives dx 0 and an infinite or NaN secant.
      for ( int k = 0; k <= n - 2; ++k )
      {
        double dx = points[ k + 1 ].X - points[ k ].X;
        double dy = points[ k + 1 ].Y - points[ k ].Y;
        hs[ k ] = dx;
        es[ k ] = dy;
        ss[ k ] = dy / dx;
      }
      Ms[ 0 ] = ss[ 0 ];
      for ( int k = 1; k <= n - 2; ++k )
      {
        // Interior tangents average the neighbouring secants, e.g. 0.5 and 1.5 give 1.0. Opposite
        // signs give 0, so the curve flattens at a turn, and so does a zero secant, since
        // Math.Sign(0) is 0.
        Ms[ k ] = Math.Sign( ss[ k - 1 ] ) != Math.Sign( ss[ k ] ) ? 0 : ( ( ss[ k - 1 ] + ss[ k ] ) ) / 2d;
      }
      Ms[ n - 1 ] = ss[ n - 2 ];
      for ( int k = 0; k <= n - 2; ++k )
      {
        // A flat interval pins both end tangents to 0 so the segment stays level. Intervals run
        // left to right, so a shared tangent may be lowered again by the next one.
        if ( Math.Abs( ss[ k ] ) <= double.Epsilon )
        {
          Ms[ k ] = 0;
          Ms[ ( k + 1 ) ] = 0;
          alphas[ k ] = 0;
          taus[ k ] = 0;
        }
        else
        {
          alphas[ k ] = Ms[ k ] / ss[ k ];
          taus[ k ] = Ms[ k + 1 ] / ss[ k ];
          if ( alphas[ k ] < 0d )
          {
            Ms[ k ] = 0;
          }
          if ( taus[ k ] < 0d )
          {
            Ms[ k + 1 ] = 0;
          }
          // If the ratios lie outside the radius-3 circle, both tangents are pulled back onto it.
          // For example, alpha 3 and tau 4 give 25, so t = 0.6 times the secant and the tangents
          // become 1.8 and 2.4 times the secant.
          double radiusSquared = MathLib.Sqr( alphas[ k ] ) + MathLib.Sqr( taus[ k ] );
          if ( radiusSquared > 9 )
          {
            double t = 3d / MathLib.SqrtA( radiusSquared ) * ss[ k ];
            Ms[ k ] = t * alphas[ k ];
            Ms[ k + 1 ] = t * taus[ k ];
          }
        }
      }
    }

    private double GetInterpolatedValue( double x )
    {
      int index = FindIndex( x );
      double x_k = Points[ index ].X;
      double x_k_1 = Points[ index + 1 ].X;

      // Distance between Xk and Xk+1 
      double h = x_k_1 - x_k;

      // Normalized distance between our value and Xk 
      double t = ( x - x_k ) / h;

      // Cubic Hermite basis on t in [0,1]: t = 0 returns Y_k exactly and t = 1 returns Y_k+1.
      // Tangents are multiplied by h because t is normalised.
      double z = t * t;
      double w = t * z;

      double h00 = 2 * w - 3 * z + 1;
      double h10 = w - 2 * z + t;
      double h01 = -2 * w + 3 * z;
      double h11 = w - z;

      // Calculate the final result and return 
      return
      ( Points[ index ].Y * h00 ) +
      ( h * Ms[ index ] * h10 ) +
      ( Points[ index + 1 ].Y * h01 ) +
      ( h * Ms[ index + 1 ] * h11 );
    }

    private int FindIndex( double x )
    {
      // A value on an interior X matches the left interval first, and both sides give the same Y.
      // NaN matches nothing and reaches the throw.
      for ( int i = 0; i <= Points.Count - 2; i++ )
      {
        if ( x >= Points[ i ].X && x <= Points[ i + 1 ].X )
        {
          return i; // so points i and i+1 are the result
        }
      }

      throw new InvalidOperationException( $"Can't perform cubic interpolation for a value outside the provided range." );
    }

  }

}

/*
 * Piecewise-linear lookup over a list of at least three curve points. FindIndex scans the points
 * in order for the first consecutive pair whose X values enclose the input. The points are
 * expected in ascending X, and an input outside every pair throws. With points (0,0), (1,10) and
 * (2,20), x = 1.5 gives 15.
 */
using System;
using System.Collections.Generic;

namespace ColorManagement.Interpolation
{
  public class LinearInterpolation
  {
    public const int MinimumNumberOfPoints = 3;

    /// <summary>
    /// The caller's list is held by reference, so later changes to it affect lookups.
    /// </summary>
    private readonly IList<CurvePoint> Points;

    public LinearInterpolation(IList<CurvePoint> points)
    {
      Points = points;
      Initialize(points);
    }
    public double GetInterpolatedY(double x)
    {
      return GetInterpolatedValue(x);
    }
    void Initialize(IList<CurvePoint> points)
    {
      if (points == null || points.Count < MinimumNumberOfPoints)
        throw new ArgumentOutOfRangeException(nameof(points), $"At least {MinimumNumberOfPoints} points must be specified.");
    }
    double GetInterpolatedValue(double x)
    {
      int index = FindIndex(x);

      double deltaX = Points[index + 1].X - Points[index].X;
      double deltaY = Points[index + 1].Y - Points[index].Y;

      double relativeX = (x - Points[index].X) / deltaX;
      
      return Points[index].Y + relativeX * deltaY;
    }
    int FindIndex(double x)
    {
      for (int i = 0; i <= Points.Count - 1 - 1; i++)
      {
        if (x >= Points[i].X && x <= Points[i + 1].X)
          return i;
      }
      throw new InvalidOperationException("Can't perform linear interpolation for a value outside the provided range.");
    }
  }
}

namespace ColorManagement.Tests;

internal static class Near
{
    /// <summary>
    /// Compares three components, each within the given tolerance.
    /// </summary>
    public static void Equal((double, double, double) expected, (double, double, double) actual, double tolerance)
    {
        Assert.Equal(expected.Item1, actual.Item1, tolerance);
        Assert.Equal(expected.Item2, actual.Item2, tolerance);
        Assert.Equal(expected.Item3, actual.Item3, tolerance);
    }
}

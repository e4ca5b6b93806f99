using ColorManagement.Conversions;

namespace ColorManagement.ColorModels;

/// <summary>
/// The largest whole number of a typed colour component.
/// </summary>
public static class LimitSummary
{
    public const int Maximum = TypeableColorConverter.IntegerMax;
}

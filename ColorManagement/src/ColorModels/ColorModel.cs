namespace ColorManagement.ColorModels;

/// <summary>
/// Common base type for all colour value types. It holds no state.
/// </summary>
public abstract class ColorModel : IColorModel
{
}

/// <summary>
/// Marker for every colour model, the value types and their interfaces alike.
/// </summary>
public interface IColorModel
{
}

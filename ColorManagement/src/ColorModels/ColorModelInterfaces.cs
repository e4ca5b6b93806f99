namespace ColorManagement.ColorModels
{
    /// <summary>
    /// Color spaces
    /// </summary>
    public enum ColorSpaceName
    {
        /// <summary>
        /// sRGB
        /// </summary>
        Srgb,

        /// <summary>
        /// DCI P3
        /// </summary>
        DciP3,

        /// <summary>
        /// Adobe RGB
        /// </summary>
        Argb,

        /// <summary>
        /// Rec. 2020
        /// </summary>
        Rec2020
    }

    /// <summary>
    /// xyz color representation space
    /// </summary>
    public interface IXyz : IColorModel
    {
        /// <summary>
        /// x
        /// </summary>
        double X { get; set; }

        /// <summary>
        /// y
        /// </summary>
        double Y { get; set; }

        /// <summary>
        /// z
        /// </summary>
        double Z { get; set; }
    }

    /// <summary>
    /// hcj color representation space
    /// </summary>
    public interface IHcj : IColorModel
    {
        /// <summary>
        /// hue angle
        /// </summary>
        double H { get; set; }

        /// <summary>
        /// chroma
        /// </summary>
        double C { get; set; }

        /// <summary>
        /// lightness
        /// </summary>
        double J { get; set; }
    }

    /// <summary>
    /// hcl color representation space
    /// </summary>
    public interface IHcl : IColorModel
    {
        /// <summary>
        /// Lightness
        /// </summary>
        double L { get; set; }

        /// <summary>
        /// Chroma
        /// </summary>
        double C { get; set; }

        /// <summary>
        /// Hue angle
        /// </summary>
        double H { get; set; }

        /// <summary>
        /// Redeclaring ToString here lets callers holding only the interface call it through this
        /// type.
        /// </summary>
        string ToString();
    }

    /// <summary>
    /// rgb color representation space
    /// </summary>
    public interface IRgb8Bits : IColorModel
    {
        /// <summary>
        /// red
        /// </summary>
        byte R { get; }

        /// <summary>
        /// green
        /// </summary>
        byte G { get; }

        /// <summary>
        /// blue
        /// </summary>
        byte B { get; }

        /// <summary>
        /// Returns a value of the interface type, so a caller can copy a color without knowing its
        /// concrete class.
        /// </summary>
        IRgb8Bits Clone();

        string ToString();

        string ToString8Bits();
    }

    /// <summary>
    /// rgb color representation space
    /// </summary>
    public interface IRgb16Bits : IColorModel
    {
        /// <summary>
        /// red
        /// </summary>
        ushort R { get; }

        /// <summary>
        /// green
        /// </summary>
        ushort G { get; }

        /// <summary>
        /// blue
        /// </summary>
        ushort B { get; }

        /// <summary>
        /// Each 8-bit property is an 8-bit form of the matching 16-bit channel, which can hold up
        /// to 65535.
        /// </summary>
        byte R8Bits { get; }

        byte G8Bits { get; }

        byte B8Bits { get; }

        /// <summary>
        /// Returns a value of the interface type, so the copy can be made without knowing the
        /// concrete class.
        /// </summary>
        IRgb16Bits Clone();

        string ToString();
    }

    /// <summary>
    /// rgb decimal color representation space
    /// </summary>
    public interface IRgbScalar : IColorModel
    {
        /// <summary>
        /// red
        /// </summary>
        double R { get; }

        /// <summary>
        /// green
        /// </summary>
        double G { get; }

        /// <summary>
        /// blue
        /// </summary>
        double B { get; }
    }

    /// <summary>
    /// hsl color representation space
    /// </summary>
    public interface IHsl : IColorModel
    {
        /// <summary>
        /// Unlike the 8-bit and 16-bit RGB types, these components have setters, so values can
        /// change after construction.
        /// </summary>
        double H { get; set; }

        double S { get; set; }

        double L { get; set; }

        string ToString();
    }

    /// <summary>
    /// hsv color representation space
    /// </summary>
    public interface IHsv : IColorModel
    {
        double H { get; set; }

        double S { get; set; }

        double V { get; set; }

        string ToString();
    }

    /// <summary>
    /// CIE 1976 L*a*b*
    /// </summary>
    public interface ILab : IColorModel
    {
        double L { get; set; }

        double A { get; set; }

        double B { get; set; }
    }

    /// <summary>
    /// CIE 1976 L*u*v*
    /// </summary>
    public interface ILuv : IColorModel
    {
        double L { get; set; }

        double U { get; set; }

        double V { get; set; }
    }

    /// <summary>
    /// a typeable color
    /// </summary>
    public interface ITypeableColor : IColorModel
    {
        /// <summary>
        /// Holds the color as text; nothing in this interface checks or parses it.
        /// </summary>
        string Value { get; set; }

        ITypeableColor Clone();

        string ToString();
    }

    /// <summary>
    /// a typeable hsl color
    /// </summary>
    public interface ITypeableHsl : IColorModel
    {
        /// <summary>
        /// The components are int, unlike the double components of IHsl.
        /// </summary>
        int H { get; set; }

        int S { get; set; }

        int L { get; set; }

        ITypeableHsl Clone();

        /// <summary>
        /// Converts the integer components to the double-based form that IHsl uses.
        /// </summary>
        IHsl ToHslScalar();

        string ToString();
    }

    /// <summary>
    /// a typeable hsv color
    /// </summary>
    public interface ITypeableHsv : IColorModel
    {
        int H { get; set; }

        int S { get; set; }

        int V { get; set; }

        ITypeableHsv Clone();

        /// <summary>
        /// Converts the integer components to the double-based form that IHsv uses.
        /// </summary>
        IHsv ToHsvScalar();

        string ToString();
    }

    /// <summary>
    /// a typeable rgb color
    /// </summary>
    public interface ITypeableRgb : IColorModel
    {
        int R { get; set; }

        int G { get; set; }

        int B { get; set; }

        ITypeableRgb Clone();

        /// <summary>
        /// Converts the integer channels to the double-based form that IRgbScalar uses.
        /// </summary>
        IRgbScalar ToRgbScalar();

        string ToString();
    }

    /// <summary>
    /// a typeable hcj color
    /// </summary>
    public interface ITypeableHcj : IColorModel
    {
        int H { get; set; }

        int C { get; set; }

        int J { get; set; }

        ITypeableHcj Clone();

        /// <summary>
        /// Converts the integer components to the double-based form that IHcj uses.
        /// </summary>
        IHcj ToHcjScalar();

        string ToString();
    }

    /// <summary>
    /// a typeable hcl color
    /// </summary>
    public interface ITypeableHcl : IColorModel
    {
        int H { get; set; }

        int C { get; set; }

        int L { get; set; }

        ITypeableHcl Clone();

        /// <summary>
        /// Converts the integer components to the double-based form that IHcl uses.
        /// </summary>
        IHcl ToHclScalar();

        string ToString();
    }
}

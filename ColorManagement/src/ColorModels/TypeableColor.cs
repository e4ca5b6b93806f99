/*
 * Wraps a colour as text such as H0-S0-L0 or R0-G0-B0 and predefines black, white and mid-gray
 * instances for the HSL, HCJ, HCL, HSV and RGB forms. Each string puts a letter before each of
 * three whole numbers; white uses LimitSummary.Maximum and gray half of it. ToString returns the
 * wrapped text unchanged.
 */
namespace ColorManagement.ColorModels;

public class TypeableColor : ColorModel, ITypeableColor
{
    /// <summary>
    /// These must stay above the TypeableColor fields below, because static initialisers run in
    /// text order: a White or Gray instance declared earlier would be built from a null string. The
    /// const Black strings have no such ordering need.
    /// </summary>
    private static readonly string WhiteHslValue = $"H0-S0-L{LimitSummary.Maximum}";
    private static readonly string WhiteHcjValue = $"H0-C0-J{LimitSummary.Maximum}";
    private static readonly string WhiteHclValue = $"H0-C0-L{LimitSummary.Maximum}";
    
    private static readonly string WhiteHsvValue = $"H0-S0-V{LimitSummary.Maximum}";
    private static readonly string WhiteRgbValue = $"R{LimitSummary.Maximum}-G{LimitSummary.Maximum}-B{LimitSummary.Maximum}";
    
    /// <summary>
    /// Maximum is passed as an int elsewhere, so this is integer division and an odd maximum rounds
    /// down, e.g. 9 would give 4.
    /// </summary>
    private static readonly string GrayHslValue = $"H0-S0-L{LimitSummary.Maximum / 2}";
    private static readonly string GrayHcjValue = $"H0-C0-J{LimitSummary.Maximum / 2}";
    private static readonly string GrayHclValue = $"H0-C0-L{LimitSummary.Maximum / 2}";
    
    private static readonly string GrayHsvValue = $"H0-S0-V{LimitSummary.Maximum / 2}";
    private static readonly string GrayRgbValue = $"R{LimitSummary.Maximum / 2}-G{LimitSummary.Maximum / 2}-B{LimitSummary.Maximum / 2}";
    
    private const string BlackHslValue = "H0-S0-L0";
    private const string BlackHcjValue = "H0-C0-J0";
    private const string BlackHclValue = "H0-C0-L0";
    
    private const string BlackHsvValue = "H0-S0-V0";
    private const string BlackRgbValue = "R0-G0-B0";

    public static readonly TypeableColor BlackHsl = new (BlackHslValue);
    public static readonly TypeableColor BlackHcj = new (BlackHcjValue);
    public static readonly TypeableColor BlackHcl = new (BlackHclValue);
    
    public static readonly TypeableColor BlackHsv = new (BlackHsvValue);
    public static readonly TypeableColor BlackRgb = new (BlackRgbValue);
    
    public static readonly TypeableColor WhiteHsl = new (WhiteHslValue);
    public static readonly TypeableColor WhiteHcj = new (WhiteHcjValue);
    public static readonly TypeableColor WhiteHcl = new (WhiteHclValue);
    
    public static readonly TypeableColor WhiteHsv = new (WhiteHsvValue);
    public static readonly TypeableColor WhiteRgb = new (WhiteRgbValue);
    
    public static readonly TypeableColor GrayHsl = new (GrayHslValue);
    public static readonly TypeableColor GrayHcj = new (GrayHcjValue);
    public static readonly TypeableColor GrayHcl = new (GrayHclValue);
    
    public static readonly TypeableColor GrayHsv = new (GrayHsvValue);
    public static readonly TypeableColor GrayRgb = new (GrayRgbValue);
    
    /// <summary>
    /// A parameterless instance starts as HCL black, H0-C0-L0.
    /// </summary>
    public string Value { get; set; } = BlackHclValue;

    public TypeableColor() { }

    public TypeableColor(string value)
    {
        Value = value;
    }

    public ITypeableColor Clone() => (TypeableColor)MemberwiseClone();

    public override string ToString() => Value;
}

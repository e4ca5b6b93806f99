/*
 * One gradient stop with an active flag, an inflection value, a color and a tint flag, which can
 * be cloned on its own.
 */
using ColorManagement.ColorModels;

namespace Lanralor.Dependz;

public interface IGradientPaletteMark {

    bool IsActive { get; set; }
    double Inflection { get; set; }

    ITypeableColor Color { get; set; }
    bool IsTint { get; set; }
    IGradientPaletteMark Clone();
}

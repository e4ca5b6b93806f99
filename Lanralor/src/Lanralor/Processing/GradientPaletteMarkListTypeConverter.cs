/*
 * Shows a list of gradient palette marks as expandable grid entries whose names start with "Mark".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class GradientPaletteMarkListTypeConverter :
    ExpandableListTypeConverter<IGradientPaletteMark, ExpandableClassTypeConverter>
{
    protected override string NamePrefix
    {
        get { return "Mark"; }
    }
}

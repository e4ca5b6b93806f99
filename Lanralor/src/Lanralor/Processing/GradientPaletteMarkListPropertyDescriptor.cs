/*
 * Describes one gradient palette mark at a given index of a list for a property grid, naming each
 * entry "Mark".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class GradientPaletteMarkListPropertyDescriptor :
    ExpandableListPropertyDescriptor<IGradientPaletteMark, ExpandableClassTypeConverter>
{
    public GradientPaletteMarkListPropertyDescriptor(IBasicList<IGradientPaletteMark> parent, int index)
        : base(parent, "Mark", index)
    {
    }
}

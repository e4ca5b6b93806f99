/*
 * Describes one segment configuration at a given index of a list for a property grid, naming each
 * entry with the prefix "Segment".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class AnimationSegmentConfigurationListPropertyDescriptor :
    ExpandableListPropertyDescriptor<IAnimationSegmentConfiguration, ExpandableClassTypeConverter>
{
    public AnimationSegmentConfigurationListPropertyDescriptor(IBasicList<IAnimationSegmentConfiguration> parent, int index)
        : base(parent, "Segment", index)
    {
    }
}

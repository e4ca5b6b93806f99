/*
 * Shows a list of segment configurations as expandable grid entries whose names start with
 * "Segment".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class AnimationSegmentConfigurationListTypeConverter :
    ExpandableListTypeConverter<IAnimationSegmentConfiguration, ExpandableClassTypeConverter>
{
    protected override string NamePrefix
    {
        get { return "Segment"; }
    }
}

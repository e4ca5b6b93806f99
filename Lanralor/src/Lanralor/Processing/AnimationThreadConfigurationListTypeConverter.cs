/*
 * Shows a list of thread configurations as expandable grid entries whose names start with
 * "Thread".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class AnimationThreadConfigurationListTypeConverter :
    ExpandableListTypeConverter<IAnimationThreadConfiguration, ExpandableClassTypeConverter>
{
    protected override string NamePrefix
    {
        get { return "Thread"; }
    }
}

/*
 * Describes one thread configuration at a given index of a list for a property grid, naming each
 * entry with the prefix "Thread".
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;
public class AnimationThreadConfigurationListPropertyDescriptor :
    ExpandableListPropertyDescriptor<IAnimationThreadConfiguration, ExpandableClassTypeConverter>
{
    public AnimationThreadConfigurationListPropertyDescriptor(IBasicList<IAnimationThreadConfiguration> parent, int index)
        : base(parent, "Thread", index)
    {
    }
}

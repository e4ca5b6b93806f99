/*
 * Keeps the ordered animation threads of a configuration, typed as IAnimationThreadConfiguration
 * and editable as an expandable list. Clone builds a new list from each item's own Clone, and the
 * two protected overrides supply the new items and per-index property descriptors that the
 * ExpandableList base works with.
 */
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;
using System.ComponentModel;

namespace Lanralor.Processing
{
    public class AnimationThreadConfigurationList : ExpandableList<IAnimationThreadConfiguration>, IAnimationThreadConfigurationList
    {
        public AnimationThreadConfigurationList()
        {
        }

        public IAnimationThreadConfigurationList Clone()
        {
            // The copy is built item by item instead of copying the list reference, so editing the
            // clone's threads leaves this list's items untouched.
            var Current = new AnimationThreadConfigurationList();
            foreach (IAnimationThreadConfiguration Item in this)
            {
                Current.Add(Item.Clone());
            }

            return Current;
        }

        /// <summary>
        /// Items made through this hook start unset and so read every property's lazy default.
        /// </summary>
        protected override IAnimationThreadConfiguration CreateItem()
        {
            return new AnimationThreadConfiguration();
        }

        protected override PropertyDescriptor CreateItemListPropertyDescriptor(IBasicList<IAnimationThreadConfiguration> parent, int index)
        {
            return new AnimationThreadConfigurationListPropertyDescriptor(parent, index);
        }
    }
}

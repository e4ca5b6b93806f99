using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;
using System.ComponentModel;

namespace Lanralor.Processing
{
    /// <summary>
    /// Segment list shown as an expandable property grid list. New rows are
    /// AnimationSegmentConfiguration instances.
    /// </summary>
    public class AnimationSegmentConfigurationList : ExpandableList<IAnimationSegmentConfiguration>, IAnimationSegmentConfigurationList
    {
        public AnimationSegmentConfigurationList()
        {
        }

        public IAnimationSegmentConfigurationList Clone()
        {
            // Each segment is cloned with its threads, so the copy shares no segment with this
            // list.
            var Current = new AnimationSegmentConfigurationList();
            foreach (IAnimationSegmentConfiguration Item in this)
            {
                Current.Add(Item.Clone());
            }

            return Current;
        }

        /// <summary>
        /// Adds the missing segments, then pads every segment's threads.
        /// </summary>
        public void FillToCapacity(int capacity, int threadsCapacity)
        {
            FillToCapacity(capacity);
            foreach (IAnimationSegmentConfiguration Item in this)
            {
                Item.FillToCapacity(threadsCapacity);
            }
        }

        protected override IAnimationSegmentConfiguration CreateItem()
        {
            return new AnimationSegmentConfiguration();
        }

        protected override PropertyDescriptor CreateItemListPropertyDescriptor(IBasicList<IAnimationSegmentConfiguration> parent, int index)
        {
            return new AnimationSegmentConfigurationListPropertyDescriptor(parent, index);
        }
    }
}

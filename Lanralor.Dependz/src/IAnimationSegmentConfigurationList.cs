/*
 * A cloneable list of segment configurations; FillToCapacity takes both a segment count and a
 * per-segment thread count.
 */
using Got.Libraries;

using Newtonsoft.Json;




namespace Lanralor.Dependz
    {
    public interface IAnimationSegmentConfigurationList : IBasicList< IAnimationSegmentConfiguration >
        {
        IAnimationSegmentConfigurationList Clone();

        void FillToCapacity( int capacity, int threadsCapacity );
        }
    }

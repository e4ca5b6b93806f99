/*
 * Extends the basic list with FillToCapacity, which takes a target item count.
 */
namespace Lanralor.Dependz
    {
    public interface IBasicListWithFillToCapacity< TItem > : IBasicList< TItem >
        {
        void FillToCapacity( int capacity );
        }
    }

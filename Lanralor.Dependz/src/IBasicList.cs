/*
 * A minimal enumerable list contract: an item count and read-write indexed access.
 */
using System.Collections.Generic;




namespace Lanralor.Dependz
    {
    public interface IBasicList< TItem > : IEnumerable< TItem >
        {
        int Count { get; }

        TItem this[ int index ] { get; set; }
        }
    }

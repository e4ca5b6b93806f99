/*
 * Groups a segment's configuration with its driver-and-thread pairings, and reports whether
 * anything animates.
 */
using System.Collections.Generic;

using Got.Libraries;




namespace Lanralor.Dependz
    {
    public interface IAnimationDriversForSegment
        {
        IAnimationSegmentConfiguration Configuration { get; }

        IList<IAnimationDriverForThread> Threads { get; }

        bool HasAnimation();
        }
    }

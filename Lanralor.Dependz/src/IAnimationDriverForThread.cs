/*
 * Pairs an animation driver with the thread configuration passed to it.
 */
namespace Lanralor.Dependz
    {
    public interface IAnimationDriverForThread
        {
        IAnimationThreadConfiguration Configuration { get; }

        IAnimationDriver Driver { get; }
        }
    }

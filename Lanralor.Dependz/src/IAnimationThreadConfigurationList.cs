/*
 * A fillable and cloneable list of thread configurations, the type of a segment's Threads
 * property.
 */
using Got.Libraries;

using Newtonsoft.Json;




namespace Lanralor.Dependz
    {
    public interface IAnimationThreadConfigurationList : IBasicListWithFillToCapacity< IAnimationThreadConfiguration >
        {
        IAnimationThreadConfigurationList Clone();
        }
    }

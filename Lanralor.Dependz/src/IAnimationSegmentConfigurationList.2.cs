/*
 * Mutable list of fluon configurations, typed for a configuration's animation segments.
 */
using Got.Libraries;
using System.Collections.Generic;

namespace Lanralor.Dependz;

public interface IAnimationSegmentConfigurationList: IList<IFluonConfiguration> {

}

// #abs RangeColorReducerRealFrequency
using Lanralor.Dependz;
using Lanralor.DeployedScripts.DeployedScripts.Abstracts.AnimationDrivers;

namespace Lanralor.DeployedScripts.AnimationDrivers
{
    public class ReducedColorRealFrequencyForHighRange : RangeColorReducerRealFrequency
    {
        /// <summary>
        /// Supplies the high-range reducer to the inherited real-frequency logic, which acts on
        /// whatever this returns for each frame configuration.
        /// </summary>
        protected override IColorReducerConfiguration GetColorReducer(IFluonConfiguration fcFrame)
        {
            return fcFrame.HighRangeColorReducer;
        }
    }
}

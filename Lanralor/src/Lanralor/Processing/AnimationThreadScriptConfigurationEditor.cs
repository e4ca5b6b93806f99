/*
 * Gives the script configuration editor two things: the animation thread's driver name for the
 * form title, and the driver script built for the thread configuration being edited.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class AnimationThreadScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return ((IAnimationThreadConfiguration)configurationContainer).AnimationDriverName;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        // Matches the thread by the Guid of its in-memory object rather than by name. A container
        // that is not an in-memory identified object never matches, and no match at all throws.
        foreach (var drivers in fluonContext.AnimationDriversForSegments)
        {
            foreach (var driver in drivers.Threads)
            {
                var container = configurationContainer as IInMemoryIdentifiedObject;
                if (container is not null && ((IInMemoryIdentifiedObject)driver.Configuration).Guid == container.Guid)
                {
                    return driver.Driver;
                }
            }
        }

        throw new InvalidOperationException("Failed to get the script of an animation thread.");
    }
}

/*
 * Lets the user pick an animation driver script from the AnimationDrivers folder. It then finds
 * the loaded driver whose thread configuration names that file, copies the driver's description
 * into the edited container, clears the container's script configuration text and returns the
 * driver.
 */
using Lanralor.Dependz;
using Got.Libraries;

namespace Lanralor.Processing;
/// <summary>
/// Edits the animation driver files of a fluon generational story.
/// </summary>
public class AnimationDriverNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "AnimationDrivers";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        var drivingScript = GetScript(fluonContext, fileName);
        configurationContainer.Description = drivingScript?.Description;
        configurationContainer.ScriptConfiguration = "";
        return drivingScript;
    }

    private static IScript? GetScript(IFluonContext fluonContext, string fileName)
    {
        // Searches the threads of every segment in order and returns the first driver whose
        // configured name matches. When nothing matches it returns null, so the description
        // becomes null too.
        foreach (var drivers in fluonContext.AnimationDriversForSegments)
        {
            foreach (var driver in drivers.Threads)
            {
                if (TextUtil.Equal(fileName, driver.Configuration.AnimationDriverName))
                {
                    return driver.Driver;
                }
            }
        }
        return null;
    }
}

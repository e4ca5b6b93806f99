/*
 * Gives the script configuration editor the name stored in the fluon configuration's low range
 * color reducer entry, and the matching low range reducer script from the fluon context.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class LowRangeColorReducerScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.LowRangeColorReducer.Name;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.LowRangeColorReducer;
    }
}

/*
 * Gives the script configuration editor the name stored in the fluon configuration's high range
 * color reducer entry, and the matching high range reducer script from the fluon context.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class HighRangeColorReducerScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.HighRangeColorReducer.Name;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.HighRangeColorReducer;
    }
}

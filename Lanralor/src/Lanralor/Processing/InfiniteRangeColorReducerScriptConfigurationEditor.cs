/*
 * Gives the script configuration editor the name stored in the fluon configuration's infinite
 * range color reducer entry, and the matching infinite range reducer script from the fluon
 * context.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class InfiniteRangeColorReducerScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.InfiniteRangeColorReducer.Name;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.InfiniteRangeColorReducer;
    }
}

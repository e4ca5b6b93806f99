/*
 * Gives the script configuration editor the MDN reducer name from the fluon configuration for the
 * title, and the reducer held by the fluon context.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class MdnReducerScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.MdnReducerName;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.MdnReducer;
    }
}

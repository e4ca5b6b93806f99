/*
 * Gives the script configuration editor the MDN escaper name from the fluon configuration for the
 * title, and the escaper held by the fluon context.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
public class MdnEscaperScriptConfigurationEditor : ScriptConfigurationEditor
{
    protected override string GetScriptName(IFluonConfiguration fluonConfiguration, IScriptConfigurationContainer configurationContainer)
    {
        return fluonConfiguration.MdnEscaperName;
    }

    protected override IScript GetScript(IFluonContext fluonContext, IScriptConfigurationContainer configurationContainer)
    {
        return fluonContext.MdnEscaper;
    }
}

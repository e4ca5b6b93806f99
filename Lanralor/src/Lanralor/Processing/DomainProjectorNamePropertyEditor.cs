/*
 * Points the file dialog at the DomainProjectors folder. After a new name is chosen, it copies the
 * context's domain projector description into the fluon configuration, clears the projector's
 * script configuration text and returns the projector, which may be null.
 */
using Lanralor.Dependz;
namespace Lanralor.Processing;

/// <summary>
/// Edits the domain projector file of a fluon generational story.
/// </summary>
public class DomainProjectorNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "DomainProjectors";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.DomainProjectorDescription = fluonContext.DomainProjector?.Description;
        fc.DomainProjectorScriptConfiguration = "";
        return fluonContext.DomainProjector;
    }
}

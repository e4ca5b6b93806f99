/*
 * Points the file dialog at the MdnPerturbators folder. After a new name is chosen, it copies the
 * context's perturbator description into the fluon configuration, clears the perturbator's script
 * configuration text and returns the perturbator, which may be null.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the MDN perterbator file of a fluon generational story.
/// </summary>
public class MdnPerturbatorNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "MdnPerturbators";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.MdnPerturbatorDescription = fluonContext.MdnPerturbator?.Description;
        fc.MdnPerturbatorScriptConfiguration = "";
        return fluonContext.MdnPerturbator;
    }
}

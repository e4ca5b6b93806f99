/*
 * Points the file dialog at the FluonGenerators folder. After a new name is chosen, it copies the
 * context's generator description into the fluon configuration, clears the generator's script
 * configuration text and returns the generator, which may be null.
 */
using Lanralor.Dependz;

namespace Lanralor.Processing;
/// <summary>
/// Edits the fluon generator file of a fluon generational story.
/// </summary>
public class FluonGeneratorNamePropertyEditor : ScriptFileNamePropertyEditor
{
    protected override string FilePath
    {
        get
        {
            return "FluonGenerators";
        }
    }

    protected override IScript? OnNewFileName(IFluonContext fluonContext,
        IFluonConfiguration fc, IScriptConfigurationContainer configurationContainer, string fileName)
    {
        fc.FluonGeneratorDescription = fluonContext.FluonGenerator?.Description;
        fc.FluonGeneratorScriptConfiguration = "";
        return fluonContext.FluonGenerator;
    }
}

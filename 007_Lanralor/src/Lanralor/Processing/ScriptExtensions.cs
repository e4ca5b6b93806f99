using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanralor.Dependz;
using Got.Libraries;

namespace Lanralor.Processing;
public static class ScriptExtensions
{
    /// <summary>
    /// When the grid edits the fluon configuration itself, the container is null; otherwise the
    /// instance must be a script configuration container.
    /// </summary>
    public static (IFluonConfiguration, IScriptConfigurationContainer?) 
        GetFluonConfigurationAndConfigurationContainer(this ITypeDescriptorContext propertyContext)
    {
        IFluonConfiguration? fluonConfiguration;
        IScriptConfigurationContainer? configurationContainer;
        var instance = propertyContext.Instance!;
        if (instance is IFluonConfiguration c)
        {
            fluonConfiguration = c;
            configurationContainer = null;
        }
        else
        {
            // Reads the grid's public OwnerGrid property through reflection; the selected object
            // of that grid must be a fluon configuration, or the cast throws.
            fluonConfiguration = propertyContext.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(p => p.Name == "OwnerGrid")!.GetValue(propertyContext, null) is not PropertyGrid grid
                ? null : (IFluonConfiguration)grid.SelectedObject;
            configurationContainer = (IScriptConfigurationContainer)instance;
        }
        // The configuration is null when no OwnerGrid grid is found, even though the return type
        // says it is not.
        return (fluonConfiguration!, configurationContainer);
    }

    public static IEditableConfiguration? GetConfigurationContainer(this ITypeDescriptorContext propertyContext)
    {
        // Same reflection lookup; a selected object that is not an editable configuration makes
        // the cast throw.
        return propertyContext.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(p => p.Name == "OwnerGrid")!.GetValue(propertyContext, null) is not PropertyGrid grid
            ? null : (IEditableConfiguration)grid.SelectedObject;
    }

    /// <summary>
    /// Copies every script description in one pass; a missing script clears its description to
    /// null.
    /// </summary>
    public static void SetConfigurationDescriptionsFromScripts(IFluonConfiguration fluonConfiguration, IFluonContext fluonContext)
    {
        fluonConfiguration.DomainProjectorDescription = fluonContext.DomainProjector?.Description;
        fluonConfiguration.FluonGeneratorDescription = fluonContext.FluonGenerator?.Description;
        fluonConfiguration.MdnEscaperDescription = fluonContext.MdnEscaper?.Description;
        fluonConfiguration.MdnReducerDescription = fluonContext.MdnReducer?.Description;
        fluonConfiguration.ScalarReducerDescription = fluonContext.ScalarReducer?.Description;
        fluonConfiguration.LowRangeColorReducer.Description = fluonContext.LowRangeColorReducer?.Description;
        fluonConfiguration.HighRangeColorReducer.Description = fluonContext.HighRangeColorReducer?.Description;
        fluonConfiguration.InfiniteRangeColorReducer.Description = fluonContext.InfiniteRangeColorReducer?.Description;
        fluonConfiguration.ColorExtractorDescription = fluonContext.ColorExtractor?.Description;
        // Uses ScriptPalette, matching the palette settings editor.
        fluonConfiguration.PaletteDescription = fluonContext.ScriptPalette?.Description;
    }
}

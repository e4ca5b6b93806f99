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
            // The selected object of the grid must be a fluon configuration, or the cast throws.
            fluonConfiguration = (IFluonConfiguration?)GetSelectedObject(propertyContext);
            configurationContainer = (IScriptConfigurationContainer)instance;
        }
        // The configuration is null when the context is no grid item, even though the return type
        // says it is not.
        return (fluonConfiguration!, configurationContainer);
    }

    public static IEditableConfiguration? GetConfigurationContainer(this ITypeDescriptorContext propertyContext)
    {
        // A selected object that is not an editable configuration makes the cast throw.
        return (IEditableConfiguration?)GetSelectedObject(propertyContext);
    }

    /// <summary>
    /// The grid's root item holds its selected object; Mono's grid items have no OwnerGrid.
    /// </summary>
    private static object? GetSelectedObject(ITypeDescriptorContext propertyContext)
    {
        var gridItem = propertyContext as GridItem;
        while (gridItem?.Parent != null)
        {
            gridItem = gridItem.Parent;
        }
        return gridItem?.Value;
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

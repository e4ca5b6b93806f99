/*
 * Tests several configuration behaviours: saving and reloading a fluon configuration, change
 * detection that separates recolour-only edits from ones needing a render, refusal of a malformed
 * render width, and the configuration form editing a copy of the app settings. It also checks that
 * a nested property grid item leads back to the edited configuration. GetNew gives each test a
 * configuration filled to capacity with fixed project, author, key and licence values.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ColorManagement.ColorModels;
using Got.Libraries.Forms;
using Lanralor.Processing;

namespace Lanralor.Tests;

public class ConfigurationTests
{
    private static FluonConfiguration GetNew() => FluonConfiguration.GetNewFilledToCapacity("Project", "Author", "Key", AppConfiguration.LicenseDef);

    [Fact]
    public void SavedConfigurationOpensAgainWithItsScriptNameAndGradientMarks()
    {
        var fluonConfiguration = GetNew();
        fluonConfiguration.FluonGeneratorName = "Mandelbrot";
        // The manual palette must be activated and filled before a mark can be inserted. The fill
        // supplies the marks at 0, 0.5 and 1 that surround the inserted one at 0.25 in the
        // expected list.
        fluonConfiguration.ActivateManualPaletteAndFillIfRequired();
        fluonConfiguration.ManualPaletteGradientMarks.InsertMark(new GradientPaletteMark(true, 0.25, new TypeableColor("H1000-S5000-L4000"), false), 1);
        // The GUID keeps file names unique between runs, and the finally block deletes the file
        // even when an assertion fails.
        var fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + FluonConfiguration.FileNameExt);
        try
        {
            fluonConfiguration.Save(fileName);
            var loaded = FluonConfigurationExtensions.LoadFluonConfiguration(fileName);

            Assert.Equal("Mandelbrot", loaded.FluonGeneratorName);
            Assert.Equal(new[] { 0.0, 0.25, 0.5, 1.0 }, loaded.ManualPaletteGradientMarks.Select(mark => mark.Inflection));
            Assert.Equal("H1000-S5000-L4000", loaded.ManualPaletteGradientMarks[1].Color.ToString());
            // Comparing the loaded configuration with the one that was saved shows that the round
            // trip lost or altered nothing.
            Assert.False(loaded.HasChanges(fluonConfiguration));
        }
        finally
        {
            File.Delete(fileName);
        }
    }

    [Theory]
    [InlineData(nameof(FluonConfiguration.PaletteName), "Coral", false)]
    [InlineData(nameof(FluonConfiguration.FluonGeneratorName), "Mandelbrot", true)]
    public void OnlyChangesOutsideTheRecolorPropertiesAskForARender(string propertyName, string value, bool render)
    {
        var shownConfiguration = GetNew();
        var editedConfiguration = (FluonConfiguration)shownConfiguration.Clone();
        // Reflection sets the property named by the row, on the edited clone only.
        typeof(FluonConfiguration).GetProperty(propertyName)!.SetValue(editedConfiguration, value);

        Assert.True(editedConfiguration.HasChanges(shownConfiguration));
        // Both edits count as changes, but only the generator name still counts once the
        // recolour-only properties are ignored. A palette change is expected not to ask for a
        // render.
        Assert.Equal(render, ((FluonConfiguration)shownConfiguration.Clone()).HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor(editedConfiguration));
    }

    [Fact]
    public void BadRenderWidthIsRefusedAndTheSettingKept()
    {
        var appConfiguration = new AppConfiguration();

        // "70K" is not accepted: the setter throws and the property keeps its default value.
        Assert.ThrowsAny<Exception>(() => appConfiguration.MaxRenderWidthForAutoUpdateImage = "70K");
        Assert.Equal(AppConfiguration.MaxRenderWidthForAutoUpdateImageDef, appConfiguration.MaxRenderWidthForAutoUpdateImage);
    }

    /// <summary>
    /// Mono's grid lacks some of the colours the dark form sets.
    /// </summary>
    [Fact]
    public void DarkConfigurationFormOpensOnACopyOfTheSettings()
    {
        var appConfiguration = new AppConfiguration { SignatureWriter = new Processing.ImageProcessing.SignatureWriterConfiguration() };
        using var form = new ConfigurationForm(0, 0, true, appConfiguration);

        Assert.NotSame(appConfiguration, form.Configuration);
        Assert.False(((AppConfiguration)form.Configuration).HasChanges(appConfiguration));
        ((AppConfiguration)form.Configuration).SignatureWriter.Bold = true;
        Assert.False(appConfiguration.SignatureWriter.Bold);
    }

    /// <summary>
    /// The script name and script configuration editors of a nested setting, such as a color
    /// reducer's, find the edited fluon configuration through the grid item they are given.
    /// </summary>
    [Fact]
    public void NestedGridItemGivesTheEditedConfigurationAndItsContainer()
    {
        var fluonConfiguration = GetNew();
        using var grid = new PropertyGrid { SelectedObject = fluonConfiguration };
        // SelectedGridItem need not be the root, so the loop walks up through the parents until
        // the search can cover the whole grid.
        var rootItem = grid.SelectedGridItem;
        while (rootItem.Parent != null)
        {
            rootItem = rootItem.Parent;
        }
        var reducerItem = FindGridItem(rootItem, nameof(FluonConfiguration.LowRangeColorReducer))!;
        reducerItem.Expanded = true;
        // Name is searched only under the reducer item, so a Name setting elsewhere in the grid
        // cannot be found first.
        var nameItem = FindGridItem(reducerItem, "Name")!;

        // The grid item is used as a type descriptor context, the form in which property editors
        // receive it.
        var (foundConfiguration, container) = ((ITypeDescriptorContext)nameItem).GetFluonConfigurationAndConfigurationContainer();

        Assert.Same(fluonConfiguration, foundConfiguration);
        Assert.Same(fluonConfiguration.LowRangeColorReducer, container);
    }

    /// <summary>
    /// Depth-first search: each child is compared before its descendants are searched, the first
    /// match is returned, and null means no label matched.
    /// </summary>
    private static GridItem? FindGridItem(GridItem parent, string label)
    {
        foreach (GridItem item in parent.GridItems)
        {
            var found = item.Label == label ? item : FindGridItem(item, label);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}

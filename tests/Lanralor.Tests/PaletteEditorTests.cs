using System.Windows.Forms;
using ColorManagement;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Processing;

using GradientPaletteMark = Lanralor.Processing.GradientPaletteMark;
using GradientPaletteMarkList = Lanralor.Processing.GradientPaletteMarkList;

namespace Lanralor.Tests;

public class PaletteEditorTests
{
    private static int Column(MainForm form, double inflection) => (int)Math.Round(inflection * (form.PO.PaletteImageWidth - 1));

    private static double[] Inflections(MainForm form) => form.FAS.FluonConfiguration.ManualPaletteGradientMarks.Select(x => Math.Round(x.Inflection, 2)).ToArray();

    /// <summary>
    /// A manual palette of marks at 0, 0.2, ..., 1 whose lightness rises by 1000 a mark.
    /// </summary>
    private static void UseSixManualMarks(FluonConfiguration fc)
    {
        fc.UseManualPalette = true;
        fc.ManualPaletteGradientMarks = new GradientPaletteMarkList();
        for (var n = 0; n <= 5; n++)
        {
            fc.ManualPaletteGradientMarks.AddMark(new GradientPaletteMark(true, n / 5.0, TypeableColorConverter.FromTypeableHsl(1000, 5000, n * 1000), false));
        }
    }

    /// <summary>
    /// Adding to the script palette switches to the filled manual palette (0, 0.5, 1). A click on
    /// a mark only selects it. Marks keep the minimum gap: an add too close is refused and a drag stops short of the next mark. The
    /// end marks neither drag nor delete, and the last three marks stay.
    /// </summary>
    [Fact]
    public void MarkEditsKeepTheEndMarksAndTheMinimumGap()
    {
        MainFormSession.Run(fc => { }, form =>
        {
            var pb = form.PaletteBackend;

            Assert.Equal(1, pb.AddGradientMark(Column(form, 0.25)));
            Assert.True(form.FAS.FluonConfiguration.UseManualPalette);
            Assert.Equal(-1, pb.AddGradientMark(Column(form, 0.255)));
            Assert.Equal(new[] { 0.0, 0.25, 0.5, 1.0 }, Inflections(form));
            var added = form.FAS.FluonConfiguration.ManualPaletteGradientMarks[1].Inflection;
            pb.SelectMark(Column(form, 0.25) + 3, true);
            pb.StopDraggingMark(Column(form, 0.25) + 3, GradientPaletteMarkMoveMode.Single);
            Assert.Equal((1, added), (pb.SelectedMarkIndex, form.FAS.FluonConfiguration.ManualPaletteGradientMarks[1].Inflection));

            pb.SelectMark(Column(form, 0.25), true);
            pb.StopDraggingMark(Column(form, 0.8), GradientPaletteMarkMoveMode.Single);
            Assert.Equal(new[] { 0.0, 0.49, 0.5, 1.0 }, Inflections(form));
            pb.SelectMark(Column(form, 1.0), true);
            Assert.False(pb.DragMarkOver(Column(form, 0.9), GradientPaletteMarkMoveMode.Single));

            pb.DeleteGradientMark(Column(form, 0.0));
            pb.DeleteGradientMark(Column(form, 0.49));
            pb.DeleteGradientMark(Column(form, 0.5));
            Assert.Equal(new[] { 0.0, 0.5, 1.0 }, Inflections(form));
            Assert.Null(form.FAS.FluonConfiguration.ManualPaletteGradientMarks.ValidateMarks(false));
        });
    }

    /// <summary>
    /// Dragging the mark at 0.6 to 0.5 takes along, by the move mode, no other mark, all inner
    /// ones, those on its left or those on its right; the end marks stay.
    /// </summary>
    [Theory]
    [InlineData(GradientPaletteMarkMoveMode.Single, new[] { 0.0, 0.2, 0.4, 0.5, 0.8, 1.0 })]
    [InlineData(GradientPaletteMarkMoveMode.All, new[] { 0.0, 0.1, 0.3, 0.5, 0.7, 1.0 })]
    [InlineData(GradientPaletteMarkMoveMode.LeftAll, new[] { 0.0, 0.1, 0.3, 0.5, 0.8, 1.0 })]
    [InlineData(GradientPaletteMarkMoveMode.RightAll, new[] { 0.0, 0.2, 0.4, 0.5, 0.7, 1.0 })]
    public void DragMovesTheMarksOfTheMoveMode(GradientPaletteMarkMoveMode markMoveMode, double[] expectedInflections)
    {
        MainFormSession.Run(UseSixManualMarks, form =>
        {
            form.PaletteBackend.SelectMark(Column(form, 0.6), true);
            form.PaletteBackend.StopDraggingMark(Column(form, 0.5), markMoveMode);

            Assert.Equal(expectedInflections, Inflections(form));
        });
    }

    /// <summary>
    /// The selected mark takes the new H, S or L; the hue edits reach every mark on one side.
    /// </summary>
    [Fact]
    public void SelectedMarkEditsChangeItsColorOrTheHueBesideIt()
    {
        MainFormSession.Run(UseSixManualMarks, form =>
        {
            var pb = form.PaletteBackend;
            pb.SelectMark(Column(form, 0.4), false);

            pb.ModifyHslSelectedMark(HslComponentName.S, 7000, true, false);
            pb.ModifyHslSelectedMark(HslComponentName.L, 2500, true, false);
            pb.ModifyHueLeftOfSelectedMark(3000, true, false);
            pb.ModifyHueRightOfSelectedMark(8000, true, true);

            var hsls = form.FAS.FluonConfiguration.ManualPaletteGradientMarks.Select(x => TypeableColorConverter.ParseAnyIntoTypeableHsl(x.Color.Value)).ToArray();
            Assert.Equal(new[] { 3000, 3000, 1000, 8000, 8000, 8000 }, hsls.Select(x => x.H));
            Assert.Equal((7000, 2500), (hsls[2].S, hsls[2].L));
            Assert.Equal((5000, 3000), (hsls[3].S, hsls[3].L));
        });
    }

    /// <summary>
    /// Switching on copies the marks of the script palette, and switching off goes back to it. The
    /// Offset box shows the offset of a configuration that replaces the active one.
    /// </summary>
    [Fact]
    public void ManualPaletteSwitchesOnFromTheScriptPaletteAndOff()
    {
        MainFormSession.Run(fc => { }, form =>
        {
            var scriptMarks = ((IGradientPalette)form.FAS.FluonResult!.Palette).CachedMarks.Select(x => x.Inflection).ToArray();

            form.PaletteBackend.SwitchManualPalette(true, true, false, true, false);
            Assert.True(form.FAS.FluonConfiguration.UseManualPalette);
            Assert.Equal(scriptMarks, form.FAS.FluonConfiguration.ManualPaletteGradientMarks.Select(x => x.Inflection));

            form.PaletteBackend.SwitchManualPalette(false, false, false, true, false);
            Assert.False(form.FAS.FluonConfiguration.UseManualPalette);

            var replaced = (FluonConfiguration)form.FAS.FluonConfiguration.Clone();
            replaced.ReducedColorOffset = 0.3;
            form.FAS.FluonConfiguration = replaced;
            Assert.Equal(0.3m, form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<NumericUpDown>().Last().Value);
        });
    }

    private class PaletteNamePicker : PaletteNamePropertyEditor
    {
        public IScript? Pick(IFluonConfiguration fc) => OnNewFileName(FluonContextManager.GetContext(fc, false, false), fc, null!, fc.PaletteName);
    }

    /// <summary>
    /// Picking a palette script in the settings while the manual palette is active turns it off and
    /// hands on the script palette, not the manual one.
    /// </summary>
    [Fact]
    public void PickingAPaletteScriptReplacesTheManualPalette()
    {
        MainFormSession.Run(UseSixManualMarks, form =>
        {
            var fc = form.FAS.FluonConfiguration;
            var picked = new PaletteNamePicker().Pick(fc);

            Assert.False(fc.UseManualPalette);
            Assert.Equal(fc.PaletteName, picked!.GetType().Name);
        });
    }

    /// <summary>
    /// The copied source text lists the marks; reversed, it lists them from the last one, at the
    /// mirrored inflections. A palette without marks copies nothing.
    /// </summary>
    [Fact]
    public void CopiedMarksTextListsTheMarksInOrderOrReversed()
    {
        MainFormSession.Run(UseSixManualMarks, form =>
        {
            var pb = form.PaletteBackend;
            string[] HslLines(bool reverse)
            {
                Assert.True(pb.CopyPaletteGradientMarksToClipboard(reverse));
                return Clipboard.GetText().Split('\n').Select(x => x.Trim()).TakeWhile(x => x != "").ToArray();
            }

            Assert.Equal("{ 0.2000,  1000,  5000,  1000 },", HslLines(false)[1]);
            Assert.Equal(new[]
            {
                "{ 0.0000,  1000,  5000,  5000 },",
                "{ 0.2000,  1000,  5000,  4000 },",
                "{ 0.4000,  1000,  5000,  3000 },",
                "{ 0.6000,  1000,  5000,  2000 },",
                "{ 0.8000,  1000,  5000,  1000 },",
                "{ 1.0000,  1000,  5000,     0 },",
            }, HslLines(true));

            form.FAS.FluonConfiguration.ManualPaletteGradientMarks.Clear();
            Assert.False(pb.CopyPaletteGradientMarksToClipboard(false));
        });
    }
}

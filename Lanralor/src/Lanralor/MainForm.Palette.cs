/*
 * Builds a panel of palette-editor inputs docked at the bottom of the window and wires them to
 * PaletteBackend. Every input change goes through EditPalette, which drops it while
 * ShowPaletteEditorState is writing the inputs or while the fluon engine is busy.
 * ShowPaletteEditorState runs the other way, from the configuration and the selected mark back
 * into the inputs. Clicks on the palette picture force it, and each progress timer tick calls it
 * unforced, so it refills only when the selected mark or the manual palette flag changed. The
 * delete, copy and recolor buttons, and the mouse point click on the fluon, call the backend
 * directly.
 */
using ColorManagement;
using ColorManagement.Conversions;
using Got.Libraries;

using System.Windows.Forms;

namespace Lanralor
{
    /// <summary>
    /// The palette editor's controls, in rows under the palette picture: the manual palette
    /// switch, the H, S and L of the selected mark, the hue of the marks on its left and on its
    /// right, the reduced color offset, deleting the selected mark, copying the marks as source
    /// text and recoloring. Every edit recolors, with the full palette when it is checked. In the
    /// mouse point modes, a click on the fluon generates at once.
    /// </summary>
    public partial class MainForm
    {
        private FlowLayoutPanel PaletteEditorPanel;
        private CheckBox ManualPaletteCheckBox;
        private CheckBox CopyScriptPaletteCheckBox;
        private CheckBox IntegrateKaleidoscopeCheckBox;
        private NumericUpDown HueUpDown;
        private NumericUpDown SaturationUpDown;
        private NumericUpDown LightnessUpDown;
        private NumericUpDown HueLeftUpDown;
        private NumericUpDown HueRightUpDown;
        private NumericUpDown ReducedColorOffsetUpDown;
        private Button DeleteMarkButton;
        private Button CopyMarksButton;
        private CheckBox ReverseMarksCheckBox;
        private CheckBox FullPaletteCheckBox;
        private Button RecolorButton;
        /// <summary>
        /// Set while the inputs are filled from the configuration, so their changes are no edits.
        /// </summary>
        private bool IsShowingPaletteEditorState;
        /// <summary>
        /// No mark index, so the first timer tick fills the inputs.
        /// </summary>
        private int ShownMarkIndex = -2;

        /// <summary>
        /// Read at each edit or recolor, since nothing handles this check box's own changes:
        /// toggling it changes no picture until the next edit or Recolor.
        /// </summary>
        private bool UseFullPaletteSize => this.FullPaletteCheckBox.Checked;

        private void InitializePaletteEditor()
        {
            // The panel must exist before the Add helpers run, because each helper adds its
            // control to it. The flow layout places controls in the order they are added, so the
            // order of the calls below is the order on screen.
            PaletteEditorPanel = new FlowLayoutPanel();
            ManualPaletteCheckBox = AddPaletteEditorCheckBox("Manual palette");
            CopyScriptPaletteCheckBox = AddPaletteEditorCheckBox("from script");
            IntegrateKaleidoscopeCheckBox = AddPaletteEditorCheckBox("+ kaleidoscope");
            // Whole numbers from the NumericUpDown default minimum of 0 up to IntegerMax, with
            // each arrow step moving by 100.
            HueUpDown = AddPaletteEditorUpDown("H", TypeableColorConverter.IntegerMax, 0, 100);
            SaturationUpDown = AddPaletteEditorUpDown("S", TypeableColorConverter.IntegerMax, 0, 100);
            LightnessUpDown = AddPaletteEditorUpDown("L", TypeableColorConverter.IntegerMax, 0, 100);
            HueLeftUpDown = AddPaletteEditorUpDown("Hue left", TypeableColorConverter.IntegerMax, 0, 100);
            HueRightUpDown = AddPaletteEditorUpDown("Hue right", TypeableColorConverter.IntegerMax, 0, 100);
            // Takes 0 to 1 with three decimals, in steps of 0.01. ShowPaletteEditorState clamps
            // the configuration's offset into this range because setting a Value outside Minimum
            // and Maximum throws.
            ReducedColorOffsetUpDown = AddPaletteEditorUpDown("Offset", 1, 3, 0.01m);
            DeleteMarkButton = AddPaletteEditorButton("Delete mark");
            CopyMarksButton = AddPaletteEditorButton("Copy marks");
            ReverseMarksCheckBox = AddPaletteEditorCheckBox("reversed");
            FullPaletteCheckBox = AddPaletteEditorCheckBox("Full palette");
            RecolorButton = AddPaletteEditorButton("Recolor");

            // Set before any handler is attached. This check box and "+ kaleidoscope" have no
            // handlers of their own; they are read only when the manual palette check box changes.
            CopyScriptPaletteCheckBox.Checked = true;
            // ShowPaletteEditorState also writes this Checked value, and that write raises the
            // event too. EditPalette ignores it then, so showing the state never switches the
            // palette.
            ManualPaletteCheckBox.CheckedChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.SwitchManualPalette(this.ManualPaletteCheckBox.Checked, this.CopyScriptPaletteCheckBox.Checked, this.IntegrateKaleidoscopeCheckBox.Checked, true, this.UseFullPaletteSize));
            // The decimal Value is cast to int, which loses nothing because the input has zero
            // decimal places.
            HueUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyHslSelectedMark(HslComponentName.H, (int)this.HueUpDown.Value, true, this.UseFullPaletteSize));
            SaturationUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyHslSelectedMark(HslComponentName.S, (int)this.SaturationUpDown.Value, true, this.UseFullPaletteSize));
            LightnessUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyHslSelectedMark(HslComponentName.L, (int)this.LightnessUpDown.Value, true, this.UseFullPaletteSize));
            HueLeftUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyHueLeftOfSelectedMark((int)this.HueLeftUpDown.Value, true, this.UseFullPaletteSize));
            HueRightUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyHueRightOfSelectedMark((int)this.HueRightUpDown.Value, true, this.UseFullPaletteSize));
            ReducedColorOffsetUpDown.ValueChanged += (sender, e) => this.EditPalette(() => this.PaletteBackend.ModifyReducedColorOffset((double)this.ReducedColorOffsetUpDown.Value, true, this.UseFullPaletteSize));
            DeleteMarkButton.Click += DeleteMarkButton_Click;
            CopyMarksButton.Click += CopyMarksButton_Click;
            // Bypasses EditPalette, so this call has no busy check.
            RecolorButton.Click += (sender, e) => this.PaletteBackend.RecolorFluon(this.UseFullPaletteSize);

            // The palette picture changes the selection and the manual palette with the mouse; a
            // replaced configuration is shown by FluonConfigurationChanged, and the timer catches
            // the rest.
            PalettePictureBox.MouseUp += (sender, e) => this.ShowPaletteEditorState(true);
            PalettePictureBox.MouseDoubleClick += (sender, e) => this.ShowPaletteEditorState(true);
            // Unforced, so most ticks return at once. This catches selection or manual palette
            // changes made other than by a mouse up or double click on the palette picture.
            ProgressTimer.Tick += (sender, e) => this.ShowPaletteEditorState(false);
            FluonPictureBox.MouseClick += FluonPictureBox_MouseClickInMousePointMode;

            PaletteEditorPanel.Dock = DockStyle.Bottom;
            PaletteEditorPanel.Height = 62;
            PaletteEditorPanel.Padding = new Padding(4, 2, 4, 0);
            Controls.Add(PaletteEditorPanel);
        }

        private CheckBox AddPaletteEditorCheckBox(string text)
        {
            var checkBox = new CheckBox { Text = text, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            PaletteEditorPanel.Controls.Add(checkBox);
            return checkBox;
        }

        private NumericUpDown AddPaletteEditorUpDown(string text, decimal maximum, int decimalPlaces, decimal increment)
        {
            PaletteEditorPanel.Controls.Add(new Label { Text = text, AutoSize = true, Margin = new Padding(6, 7, 0, 0) });
            var upDown = new NumericUpDown { Maximum = maximum, DecimalPlaces = decimalPlaces, Increment = increment, Width = 62 };
            PaletteEditorPanel.Controls.Add(upDown);
            return upDown;
        }

        private Button AddPaletteEditorButton(string text)
        {
            var button = new Button { Text = text, AutoSize = true, Margin = new Padding(6, 2, 0, 0) };
            PaletteEditorPanel.Controls.Add(button);
            return button;
        }

        private void EditPalette(Action edit)
        {
            // Drops the edit while the inputs are being filled, since those writes are not user
            // edits. Also drops it while the engine is busy, so the change is lost rather than
            // queued.
            if (!this.IsShowingPaletteEditorState && !this.FluonEngineIsBusy)
            {
                edit();
            }
        }

        /// <summary>
        /// Fills the inputs from the configuration and the selected mark, when either changed or
        /// when forced.
        /// </summary>
        private void ShowPaletteEditorState(bool force)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            var markIndex = this.PaletteBackend.SelectedMarkIndex;
            // ShownMarkIndex starts at -2, which differs from every index the backend returns, so
            // the first tick always fills the inputs. For example, with no mark selected (-1), the
            // first tick fills and disables the mark inputs. Later ticks see -1 == -1 and an
            // unchanged flag and return.
            if (!force && markIndex == this.ShownMarkIndex && fluonConfiguration.UseManualPalette == this.ManualPaletteCheckBox.Checked)
            {
                return;
            }

            // Set before the writes below because each write raises CheckedChanged or
            // ValueChanged. While it is set, EditPalette ignores those events.
            this.IsShowingPaletteEditorState = true;
            this.ShownMarkIndex = markIndex;
            this.ManualPaletteCheckBox.Checked = fluonConfiguration.UseManualPalette;
            // For example, a configured offset of 1.7 is shown as 1. EditPalette ignores the
            // ValueChanged this raises, so the configuration keeps 1.7 until the user edits the
            // offset.
            this.ReducedColorOffsetUpDown.Value = (decimal)MathLib.Limit(fluonConfiguration.ReducedColorOffset, 0.0, 1.0);
            if (markIndex >= 0)
            {
                // The mark's color is converted to the integer HSL used by the three inputs.
                var hsl = TypeableColorConverter.ParseAnyIntoTypeableHsl(this.PaletteBackend.GetManualPaletteMark(markIndex).Color.Value);
                this.HueUpDown.Value = hsl.H;
                this.SaturationUpDown.Value = hsl.S;
                this.LightnessUpDown.Value = hsl.L;
                // Both side hues start at the selected mark's own hue, so an edit of either one
                // begins from that value.
                this.HueLeftUpDown.Value = hsl.H;
                this.HueRightUpDown.Value = hsl.H;
            }
            // With a negative index, the mark inputs keep their last values but are disabled, so
            // they cannot raise edits for a mark that is not there.
            foreach (Control control in new Control[] { this.HueUpDown, this.SaturationUpDown, this.LightnessUpDown, this.HueLeftUpDown, this.HueRightUpDown, this.DeleteMarkButton })
            {
                control.Enabled = markIndex >= 0;
            }
            this.IsShowingPaletteEditorState = false;
        }

        private void DeleteMarkButton_Click(object? sender, EventArgs e)
        {
            var markIndex = this.PaletteBackend.SelectedMarkIndex;
            if (markIndex >= 0)
            {
                // The backend deletes by pixel column of the palette picture, so the mark's
                // Inflection is scaled by the last column index and rounded. For example,
                // Inflection 0.5 with a PaletteImageWidth of 257 gives 0.5 × 256 = 128.
                this.PaletteBackend.DeleteGradientMark(MathLib.RoundInt(this.PaletteBackend.GetManualPaletteMark(markIndex).Inflection * (this.PO.PaletteImageWidth - 1)));
                // Forced, so the inputs reflect the changed selection at once instead of on the
                // next timer tick.
                this.ShowPaletteEditorState(true);
            }
        }

        private void CopyMarksButton_Click(object? sender, EventArgs e)
        {
            // The backend reports false when there are no marks, and the user gets a warning
            // instead of the info message. The reversed check box is read at click time.
            if (this.PaletteBackend.CopyPaletteGradientMarksToClipboard(this.ReverseMarksCheckBox.Checked))
            {
                this.ShowEphemeralMessage("The palette marks were copied.", ToolTipIcon.Info);
            }
            else
            {
                this.ShowEphemeralMessage("The palette has no marks to copy.", ToolTipIcon.Warning);
            }
        }

        /// <summary>
        /// In the debug and zoom-out mouse point modes, a click on the fluon generates at once on
        /// the clicked pixel, which the window's own click handler has just recorded.
        /// </summary>
        private void FluonPictureBox_MouseClickInMousePointMode(object? sender, MouseEventArgs e)
        {
            // The range test depends on the declared numeric order of FluonGenerationMode. Every
            // member whose value lies between SmallImage_DebugMousePoint and
            // MediumImage_LargeZoomOut counts as a mouse point mode, including any member added
            // between them later.
            var mode = (FluonGenerationMode)this.ModeComboBox.SelectedValue;
            if (e.Button == MouseButtons.Left && !this.FluonEngineIsBusy && mode >= FluonGenerationMode.SmallImage_DebugMousePoint && mode <= FluonGenerationMode.MediumImage_LargeZoomOut)
            {
                this.GenerateFluonInMode(mode);
            }
        }
    }
}

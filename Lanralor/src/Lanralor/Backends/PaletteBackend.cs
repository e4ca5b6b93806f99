using ColorManagement;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;
using Got.Libraries;

using System.Drawing;
using System.Windows.Forms;

using Lanralor.Dependz;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;
using Lanralor.Processing.Libraries;

using GradientPaletteMark = Lanralor.Processing.GradientPaletteMark;
using GradientPaletteMarkList = Lanralor.Processing.GradientPaletteMarkList;

namespace Lanralor.Backends
{
    /// <summary>
    /// Edits the manual gradient palette of the active configuration. A mouse inflection is a
    /// column of the palette picture: column 0 is inflection 0 and the last column inflection 1. A
    /// mark is hit when its column lies within MarkHitDistance of the mouse.
    /// </summary>
    public class PaletteBackend : IPaletteBackend
    {
        private const int MarkHitDistance = 4;

        private bool IsDraggingMark;
        /// <summary>
        /// Where the mouse was pressed, and the selected mark's inflection then: a drag moves the
        /// marks by the mouse's travel since the press.
        /// </summary>
        private int DragStartMouseInflection;
        private double DragStartMarkInflection;

        public IMainOrchestrator MainOrchestrator { get; }
        public IPaletteOrchestrator PaletteOrchestrator { get; }
        public FluonApplicationState FluonApplicationState { get; }
        public int SelectedMarkIndex { get; private set; } = -1;

        public IMainOrchestrator MO => this.MainOrchestrator;
        public IPaletteOrchestrator PO => this.PaletteOrchestrator;
        public FluonApplicationState FAS => this.FluonApplicationState;

        public PaletteBackend(IMainOrchestrator mainOrchestrator, IPaletteOrchestrator paletteOrchestrator, FluonApplicationState fluonApplicationState)
        {
            this.MainOrchestrator = mainOrchestrator;
            this.PaletteOrchestrator = paletteOrchestrator;
            this.FluonApplicationState = fluonApplicationState;
        }

        private double ToInflection(int mouseInflection)
        {
            return MathLib.Limit((double)mouseInflection / (this.PO.PaletteImageWidth - 1), 0.0, 1.0);
        }

        private int ToColumn(double inflection)
        {
            return MathLib.RoundInt(inflection * (this.PO.PaletteImageWidth - 1));
        }

        /// <summary>
        /// The nearest manual mark within the hit distance, or -1.
        /// </summary>
        private int FindMarkIndex(int mouseInflection)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            if (!fluonConfiguration.UseManualPalette)
            {
                return -1;
            }

            var marks = fluonConfiguration.ManualPaletteGradientMarks;
            var markIndex = -1;
            var markDistance = MarkHitDistance + 1;
            for (var n = 0; n < marks.Count; n++)
            {
                var distance = MathLib.Abs(this.ToColumn(marks[n].Inflection) - mouseInflection);
                if (distance < markDistance)
                {
                    markIndex = n;
                    markDistance = distance;
                }
            }

            return markIndex;
        }

        /// <summary>
        /// Marks the configuration as changed, draws the marks again and recolors if asked.
        /// </summary>
        private void ManualPaletteChanged(bool recolor, bool useFullPaletteSize)
        {
            this.FAS.FluonConfiguration.IsModified = true;
            this.MO.ReportFluonConfigurationNameAndChangedStatus();
            this.MO.MainBackend.ReportFluonConfigurationInfo();
            this.DrawGradientMarks(true, this.SelectedMarkIndex);
            if (recolor)
            {
                this.RecolorFluon(useFullPaletteSize);
            }
        }

        private static bool HasGap(double leftInflection, double rightInflection)
        {
            return MathLib.IsEqualWithinEpsOrHigher(rightInflection - leftInflection, Dependz.PaletteExtensions.MinimumInflectionBetweenMarks, MathLib.EqualityPrecision);
        }

        private static ITypeableColor SetHslComponent(ITypeableColor color, HslComponentName hslComponentName, int newValue)
        {
            var hsl = TypeableColorConverter.ParseAnyIntoTypeableHsl(color.Value);
            switch (hslComponentName)
            {
                case HslComponentName.H: hsl.H = newValue; break;
                case HslComponentName.S: hsl.S = newValue; break;
                case HslComponentName.L: hsl.L = newValue; break;
            }

            return TypeableColorConverter.FromTypeableHsl(hsl);
        }

        /// <summary>
        /// Switches the manual palette on and inserts, in inflection order, a mark with the color
        /// the manual palette has at that place. No mark is added closer than the minimum gap to
        /// another one: then the result is -1.
        /// </summary>
        public int AddGradientMark(int mouseInflection)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            fluonConfiguration.ActivateManualPaletteAndFillIfRequired();
            var inflection = this.ToInflection(mouseInflection);
            var color = Processing.Libraries.PaletteExtensions.GetManualGradientPalette(fluonConfiguration, false)!.GetColorForShowcase(inflection);
            var marks = fluonConfiguration.ManualPaletteGradientMarks;
            var markIndex = 0;
            while (markIndex < marks.Count && marks[markIndex].Inflection < inflection)
            {
                ++markIndex;
            }

            var hasRoom = (markIndex == 0 || HasGap(marks[markIndex - 1].Inflection, inflection)) && (markIndex == marks.Count || HasGap(inflection, marks[markIndex].Inflection));
            if (hasRoom)
            {
                marks.InsertMark(new GradientPaletteMark(true, inflection, TypeableColorConverter.FromRgb16Bits(color.R, color.G, color.B), false), markIndex);
                this.SelectedMarkIndex = markIndex;
            }
            this.ManualPaletteChanged(true, false);
            return hasRoom ? markIndex : -1;
        }

        public void ClearSelectedMarkIndex(bool repaint)
        {
            this.SelectedMarkIndex = -1;
            this.IsDraggingMark = false;
            if (repaint)
            {
                this.DrawGradientMarks(false);
            }
        }

        public bool CopyPaletteGradientMarksToClipboard(bool reverseMarks)
        {
            var text = this.GetFluonPaletteMarks(reverseMarks).CreateGradientPaletteMarksText<GradientPaletteMarkList>(true);
            if (text == null)
            {
                return false;
            }

            Clipboard.SetText(text);
            return true;
        }

        public void DeleteGradientMark(int mouseInflection)
        {
            var markIndex = this.FindMarkIndex(mouseInflection);
            var marks = this.GetFluonConfigurationManualGradientMarks();
            if (markIndex <= 0 || markIndex >= marks.Count - 1 || marks.Count <= 3)
            {
                return;
            }

            marks.RemoveMark(markIndex);
            this.ClearSelectedMarkIndex(false);
            this.ManualPaletteChanged(true, false);
        }

        /// <summary>
        /// Moves the dragged mark by the mouse's travel since the press; the move mode takes all
        /// marks, or those on the left or on the right of it, along by the same distance. The end
        /// marks stay, and the moved marks keep the minimum gap to the marks that stay. False when
        /// no mark is dragged.
        /// </summary>
        public bool DragMarkOver(int mouseInflection, GradientPaletteMarkMoveMode markMoveMode)
        {
            if (!this.IsDraggingMark || this.SelectedMarkIndex < 0)
            {
                return false;
            }

            var marks = this.GetFluonConfigurationManualGradientMarks();
            var first = markMoveMode == GradientPaletteMarkMoveMode.All || markMoveMode == GradientPaletteMarkMoveMode.LeftAll ? 1 : this.SelectedMarkIndex;
            var last = markMoveMode == GradientPaletteMarkMoveMode.All || markMoveMode == GradientPaletteMarkMoveMode.RightAll ? marks.Count - 2 : this.SelectedMarkIndex;
            var gap = Dependz.PaletteExtensions.MinimumInflectionBetweenMarks;
            var inflection = this.DragStartMarkInflection + (this.ToInflection(mouseInflection) - this.ToInflection(this.DragStartMouseInflection));
            var delta = MathLib.Limit(inflection - marks[this.SelectedMarkIndex].Inflection, marks[first - 1].Inflection + gap - marks[first].Inflection, marks[last + 1].Inflection - gap - marks[last].Inflection);
            for (var n = first; n <= last; n++)
            {
                marks[n].Inflection += delta;
            }

            this.PO.ShowDragging();
            this.DrawGradientMarks(false, this.SelectedMarkIndex);
            return true;
        }

        /// <summary>
        /// Draws the marks of the active palette as lines over the palette picture, the selected or
        /// emphasized one thicker. With refreshPaletteImage the palette image is first rendered
        /// again from the manual palette.
        /// </summary>
        public void DrawGradientMarks(bool refreshPaletteImage, int emphasizeMarkIndex = -1)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            if (refreshPaletteImage && fluonConfiguration.UseManualPalette)
            {
                var manualPalette = Processing.Libraries.PaletteExtensions.GetManualGradientPalette(fluonConfiguration, false);
                this.PO.ReplacePaletteImage(FluonEngine.RecolorPalette(manualPalette!, this.PO.PaletteImageWidth, this.PO.PaletteImageHeight));
            }

            using (var graphics = this.PO.CreateGraphicsFromPaletteImage())
            {
                if (graphics == null)
                {
                    this.PO.RefreshPaletteImage();
                    return;
                }

                var marks = this.GetFluonPaletteMarks();
                for (var n = 0; n < marks.Count; n++)
                {
                    var column = this.ToColumn(marks[n].Inflection);
                    var width = n == this.SelectedMarkIndex || n == emphasizeMarkIndex ? 3 : 1;
                    using (var pen = new Pen(marks[n].IsActive ? Color.White : Color.Gray, width))
                    {
                        graphics.DrawLine(pen, column, 0, column, this.PO.PaletteImageHeight);
                    }
                    graphics.DrawRectangle(Pens.Black, column - width / 2 - 1, -1, width + 1, this.PO.PaletteImageHeight + 1);
                }
            }
            this.PO.RefreshPaletteImage();
        }

        public IGradientPaletteMarkList GetFluonConfigurationManualGradientMarks()
        {
            return this.FAS.FluonConfiguration.ManualPaletteGradientMarks;
        }

        /// <summary>
        /// The manual marks when the manual palette is used, otherwise those of the gradient
        /// palette of the last fluon (none for other palettes). Reversed marks run from 1 to 0.
        /// </summary>
        public IGradientPaletteMarkList GetFluonPaletteMarks(bool reverse = false)
        {
            var marks = this.FAS.FluonConfiguration.UseManualPalette ?
                this.GetFluonConfigurationManualGradientMarks() :
                (this.FAS.FluonResult?.Palette as IGradientPalette)?.CachedMarks ?? new GradientPaletteMarkList();
            if (!reverse || marks.Count <= 0)
            {
                return marks;
            }

            var reversedMarks = new GradientPaletteMarkList();
            marks.AddReverseMarkClone(0, marks.Count - 1, 1.0, reversedMarks);
            return reversedMarks;
        }

        public IGradientPaletteMark GetManualPaletteMark(int markIndex)
        {
            return this.GetFluonConfigurationManualGradientMarks()[markIndex];
        }

        public bool ModifyHslSelectedMark(HslComponentName hslComponentName, int newValue, bool recolor, bool useFullPaletteSize)
        {
            if (this.SelectedMarkIndex < 0)
            {
                return false;
            }

            var mark = this.GetManualPaletteMark(this.SelectedMarkIndex);
            mark.Color = SetHslComponent(mark.Color, hslComponentName, newValue);
            this.ManualPaletteChanged(recolor, useFullPaletteSize);
            return true;
        }

        /// <summary>
        /// Gives every mark on the left of the selected one the new hue.
        /// </summary>
        public bool ModifyHueLeftOfSelectedMark(int newValue, bool recolor, bool useFullPaletteSize)
        {
            if (this.SelectedMarkIndex <= 0)
            {
                return false;
            }

            for (var n = 0; n < this.SelectedMarkIndex; n++)
            {
                var mark = this.GetManualPaletteMark(n);
                mark.Color = SetHslComponent(mark.Color, HslComponentName.H, newValue);
            }
            this.ManualPaletteChanged(recolor, useFullPaletteSize);
            return true;
        }

        /// <summary>
        /// Gives every mark on the right of the selected one the new hue.
        /// </summary>
        public bool ModifyHueRightOfSelectedMark(int newValue, bool recolor, bool useFullPaletteSize)
        {
            var marks = this.GetFluonConfigurationManualGradientMarks();
            if (this.SelectedMarkIndex < 0 || this.SelectedMarkIndex >= marks.Count - 1)
            {
                return false;
            }

            for (var n = this.SelectedMarkIndex + 1; n < marks.Count; n++)
            {
                marks[n].Color = SetHslComponent(marks[n].Color, HslComponentName.H, newValue);
            }
            this.ManualPaletteChanged(recolor, useFullPaletteSize);
            return true;
        }

        public bool ModifyReducedColorOffset(double newValue, bool recolor, bool useFullPaletteSize)
        {
            this.FAS.FluonConfiguration.ReducedColorOffset = newValue;
            this.FAS.FluonConfiguration.IsModified = true;
            this.MO.ReportFluonConfigurationNameAndChangedStatus();
            if (recolor)
            {
                this.RecolorFluon(useFullPaletteSize);
            }
            return true;
        }

        public void RecolorFluon(bool useFullPaletteSize)
        {
            this.MO.RecolorFluon(this.FAS.FluonConfiguration, useFullPaletteSize);
        }

        public int SelectMark(int mouseInflection, bool startDraggingMark)
        {
            this.SelectedMarkIndex = this.FindMarkIndex(mouseInflection);
            this.IsDraggingMark = startDraggingMark && this.SelectedMarkIndex > 0 && this.SelectedMarkIndex < this.GetFluonConfigurationManualGradientMarks().Count - 1;
            if (this.IsDraggingMark)
            {
                this.DragStartMouseInflection = mouseInflection;
                this.DragStartMarkInflection = this.GetManualPaletteMark(this.SelectedMarkIndex).Inflection;
            }
            this.DrawGradientMarks(false, this.SelectedMarkIndex);
            return this.SelectedMarkIndex;
        }

        public void StopDraggingMark(int mouseInflection, GradientPaletteMarkMoveMode markMoveMode)
        {
            if (!this.DragMarkOver(mouseInflection, markMoveMode))
            {
                return;
            }

            this.IsDraggingMark = false;
            this.PO.HideDragging();
            // A click without a drag only selects.
            if (this.GetManualPaletteMark(this.SelectedMarkIndex).Inflection != this.DragStartMarkInflection)
            {
                this.ManualPaletteChanged(true, false);
            }
        }

        /// <summary>
        /// Turns the manual palette on or off; turning it on can first copy the marks of the
        /// gradient script palette of the configuration, with its kaleidoscope if asked.
        /// </summary>
        public void SwitchManualPalette(bool useManual, bool copyFromScriptPalette, bool integrateKaleidoscope, bool recolor, bool useFullPaletteSize)
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            if (useManual && copyFromScriptPalette)
            {
                (FluonContextManager.GetContext(fluonConfiguration, true, false).ScriptPalette as IGradientPalette).CopyToManualPaletteMarks(fluonConfiguration, integrateKaleidoscope);
            }

            fluonConfiguration.UseManualPalette = useManual;
            fluonConfiguration.FillManualPaletteIfRequired();
            this.ClearSelectedMarkIndex(false);
            this.ManualPaletteChanged(recolor, useFullPaletteSize);
        }

        /// <summary>
        /// Reports the palette position under the mouse, its color in the palette of the last fluon
        /// and the mark there.
        /// </summary>
        public void UpdatePaletteMouseInfo(int column)
        {
            var inflection = this.ToInflection(column);
            var info = $"Palette position: {inflection:0.####}";
            var palette = (IPalette?)Processing.Libraries.PaletteExtensions.GetManualGradientPalette(this.FAS.FluonConfiguration, false) ?? this.FAS.FluonResult?.Palette;
            if (palette != null)
            {
                var color = palette.GetColorForShowcase(inflection);
                info += $"\nColor: R{color.R8Bits} G{color.G8Bits} B{color.B8Bits}";
            }

            var markIndex = this.FindMarkIndex(column);
            if (markIndex >= 0)
            {
                info += $"\nMark {markIndex}: {this.GetManualPaletteMark(markIndex)}";
            }

            this.FAS.ProcessingProgress.ReportMouseInfo(info);
        }
    }
}

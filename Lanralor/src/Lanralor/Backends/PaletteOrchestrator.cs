using Got.Libraries;

using System.Drawing;
using System.Windows.Forms;

using Lanralor.Dependz;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Backends
{
    /// <summary>
    /// Holds the palette picture. The palette image is kept clean, and the picture shows a copy of
    /// it on which the marks are drawn. Mouse positions over the picture are palette columns: a
    /// press selects a mark and starts dragging it, a double click adds a mark and the right button
    /// deletes one; Shift, Ctrl and Alt drag all marks, the left ones or the right ones along.
    /// </summary>
    public class PaletteOrchestrator : IPaletteOrchestrator
    {
        private readonly PictureBox PalettePictureBox;
        private Image? PaletteImage;

        public IMainOrchestrator MainOrchestrator { get; }
        public IPaletteBackend PaletteBackend { get; }
        public FluonApplicationState FluonApplicationState { get; }

        public bool HasPaletteImage => this.PaletteImage != null;
        public int PaletteImageWidth => this.PalettePictureBox.ClientSize.Width;
        public int PaletteImageHeight => this.PalettePictureBox.ClientSize.Height;

        public PaletteOrchestrator(IMainOrchestrator mainOrchestrator, FluonApplicationState fluonApplicationState, PictureBox palettePictureBox)
        {
            this.MainOrchestrator = mainOrchestrator;
            this.FluonApplicationState = fluonApplicationState;
            this.PalettePictureBox = palettePictureBox;
            this.PaletteBackend = new PaletteBackend(mainOrchestrator, this, fluonApplicationState);

            this.PalettePictureBox.MouseDown += PalettePictureBox_MouseDown;
            this.PalettePictureBox.MouseMove += PalettePictureBox_MouseMove;
            this.PalettePictureBox.MouseUp += PalettePictureBox_MouseUp;
            this.PalettePictureBox.MouseDoubleClick += PalettePictureBox_MouseDoubleClick;
        }

        private static GradientPaletteMarkMoveMode GetMarkMoveMode()
        {
            return InputUtil.IsKeyPressed(Keys.ShiftKey) ? GradientPaletteMarkMoveMode.All :
                   InputUtil.IsKeyPressed(Keys.ControlKey) ? GradientPaletteMarkMoveMode.LeftAll :
                   InputUtil.IsKeyPressed(Keys.Menu) ? GradientPaletteMarkMoveMode.RightAll :
                   GradientPaletteMarkMoveMode.Single;
        }

        private void PalettePictureBox_MouseDown(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.PaletteBackend.SelectMark(e.X, true);
            }
            else if (e.Button == MouseButtons.Right)
            {
                this.PaletteBackend.DeleteGradientMark(e.X);
            }
        }

        private void PalettePictureBox_MouseMove(object? sender, MouseEventArgs e)
        {
            if (!this.PaletteBackend.DragMarkOver(e.X, GetMarkMoveMode()))
            {
                this.UpdatePaletteMouseInfo(e.X);
            }
        }

        private void PalettePictureBox_MouseUp(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.PaletteBackend.StopDraggingMark(e.X, GetMarkMoveMode());
            }
        }

        private void PalettePictureBox_MouseDoubleClick(object? sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.PaletteBackend.AddGradientMark(e.X);
            }
        }

        /// <summary>
        /// A new configuration drops the mark selection; its manual palette, if used, is drawn.
        /// </summary>
        public void FluonConfigurationChanged(IFluonConfiguration fluonConfiguration)
        {
            this.PaletteBackend.ClearSelectedMarkIndex(false);
            this.PaletteBackend.DrawGradientMarks(fluonConfiguration.UseManualPalette);
        }

        /// <summary>
        /// Draws the marks and a line at the palette position of the pixel under the mouse.
        /// </summary>
        public void UpdateFluonMouseInfo(int emphasizeMarkIndex, double paletteColorScalar)
        {
            this.PaletteBackend.DrawGradientMarks(false, emphasizeMarkIndex);
            if (this.PalettePictureBox.Image == null)
            {
                return;
            }

            using (var graphics = Graphics.FromImage(this.PalettePictureBox.Image))
            {
                var column = MathLib.RoundInt(paletteColorScalar * (this.PaletteImageWidth - 1));
                graphics.DrawLine(Pens.White, column, 0, column, this.PaletteImageHeight);
                graphics.DrawLine(Pens.Black, column + 1, 0, column + 1, this.PaletteImageHeight);
            }
            this.RefreshPaletteImage();
        }

        public void UpdatePaletteMouseInfo(int column)
        {
            this.PaletteBackend.UpdatePaletteMouseInfo(column);
        }

        public void ReplacePaletteImage(Image? paletteImage)
        {
            this.PaletteImage = paletteImage;
            this.ShowCopyOfPaletteImage();
        }

        /// <summary>
        /// Starts the shown picture again from the clean palette image and returns a surface to
        /// draw on it; null without a palette image.
        /// </summary>
        public Graphics? CreateGraphicsFromPaletteImage()
        {
            if (this.PaletteImage == null)
            {
                return null;
            }

            this.ShowCopyOfPaletteImage();
            return Graphics.FromImage(this.PalettePictureBox.Image);
        }

        /// <summary>
        /// The shown copy belongs to the picture, so the one it replaces is disposed.
        /// </summary>
        private void ShowCopyOfPaletteImage()
        {
            var shownImage = this.PalettePictureBox.Image;
            this.PalettePictureBox.Image = this.PaletteImage == null ? null : new Bitmap(this.PaletteImage);
            shownImage?.Dispose();
        }

        public void RefreshPaletteImage()
        {
            this.PalettePictureBox.Refresh();
        }

        public void ShowDragging()
        {
            this.PalettePictureBox.Cursor = Cursors.SizeWE;
        }

        public void HideDragging()
        {
            this.PalettePictureBox.Cursor = Cursors.Default;
        }
    }
}

/*
 * Turns a left-button drag on the picture box into a rubber-band selection, then into a zoom
 * request. The constructor builds the two pens and hooks the mouse-down, mouse-move and mouse-up
 * events. Mouse-down records the anchor. Mouse-move starts selecting only once the drag is large
 * enough and inside the allowed area, then redraws the outline. Mouse-up clears the outline and,
 * if a selection was active, converts it to stratum units for MB.ZoomStratum. The handlers share
 * IsCropping and the crop fields, and each one does nothing while the engine is busy or there is
 * no frame or image.
 */
using Got.Libraries;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Backends
{
    public class StratumCroppingBackend
    {
        // These configuration options only make sense when the selection stroke actually has both a small inner component and a large outer component. Don't use this algorithm to draw thick brush strokes; use it to do things equivalent to how XV handles area selection.
        private static readonly Color CropPenColorOuter = Color.White;
        private static readonly Color CropPenColorInner = Color.Black;
        private static readonly int CropPenThickness = 1;
        private static readonly DashStyle CropPenStyle = DashStyle.Solid;
        /// <summary>
        /// Minimum drag distance in pixels, required on both axes before a selection begins.
        /// </summary>
        private static readonly int CropSizeThreshold = 10;
        /// <summary>
        /// How many pixels the pointer may stray beyond the rendered frame before the selection is
        /// cancelled.
        /// </summary>
        private static readonly int CropOutsideLeeway = 10;

        private PictureBox FluonPictureBox;
        private bool IsCropping;
        /// <summary>
        /// CropX and CropY hold the mouse-down anchor in picture-box pixels. CropWidth and
        /// CropHeight keep their last adjusted values after stopping, so PerformZoom can still read
        /// them on mouse-up.
        /// </summary>
        private int CropX;
        private int CropY;
        private int CropWidth;
        private int CropHeight;
        private Pen CropPenOuter;
        private Pen CropPenInner;

        public IMainOrchestrator MainOrchestrator { get; }
        public IMainBackend MainBackend { get; }
        public FluonApplicationState FluonApplicationState { get; }

        public IMainOrchestrator MO => this.MainOrchestrator;
        public IMainBackend MB => this.MainBackend;
        public FluonApplicationState FAS => this.FluonApplicationState;

        private FluonResult FR => this.FAS.FluonResult;
        /// <summary>
        /// The null-conditional on FR makes a missing result count as no data, the same as a
        /// missing frame or a missing background image.
        /// </summary>
        private bool HasNoFluonDataOrIsBusy => this.MO.FluonEngineIsBusy || this.FR?.FluonFrame == null || this.FluonPictureBox.BackgroundImage == null;

        public StratumCroppingBackend(IMainOrchestrator mainOrchestrator, IMainBackend mainBackend, FluonApplicationState fluonApplicationState, PictureBox fluonPictureBox)
        {
            this.MainOrchestrator = mainOrchestrator;
            this.MainBackend = mainBackend;
            this.FluonApplicationState = fluonApplicationState;

            this.FluonPictureBox = fluonPictureBox;
            this.CropPenOuter = new Pen(CropPenColorOuter, CropPenThickness);
            this.CropPenOuter.DashStyle = CropPenStyle;
            this.CropPenInner = new Pen(CropPenColorInner, CropPenThickness);
            this.CropPenInner.DashStyle = CropPenStyle;

            this.FluonPictureBox.MouseDown += FluonPictureBox_MouseDown;
            this.FluonPictureBox.MouseMove += FluonPictureBox_MouseMove;
            this.FluonPictureBox.MouseUp += FluonPictureBox_MouseUp;
        }

        private void FluonPictureBox_MouseDown(object? sender, MouseEventArgs e)
        {
            this.TryStartCropping(e);
        }

        private void FluonPictureBox_MouseMove(object? sender, MouseEventArgs e)
        {
            this.ActuallyStartCroppingAndAdjust(e);
        }

        private void FluonPictureBox_MouseUp(object? sender, MouseEventArgs e)
        {
            this.StopCroppingAndPerformZoom(e);
        }

        private void TryStartCropping(MouseEventArgs e)
        {
            if (this.HasNoFluonDataOrIsBusy)
            {
                return;
            }

            // Refreshes only if a selection was in progress, erasing any leftover outline, and
            // always resets IsCropping and the cursor.
            this.StopCropping(this.IsCropping);
            // Reads the static current button state rather than e.Button.
            if (Control.MouseButtons.HasFlag(MouseButtons.Left))
            {
                this.CropX = e.X;
                this.CropY = e.Y;
            }
        }

        private void ActuallyStartCroppingAndAdjust(MouseEventArgs e)
        {
            if (this.HasNoFluonDataOrIsBusy)
            {
                return;
            }

            if (Control.MouseButtons.HasFlag(MouseButtons.Left))
            {
                // Both axes must pass the threshold: from an anchor at (50,50), a pointer at
                // (65,55) moves 15 and 5 pixels, so no selection starts yet.
                var isBigEnoughToBeACrop = MathLib.Abs(this.CropX - e.X) >= CropSizeThreshold && MathLib.Abs(this.CropY - e.Y) >= CropSizeThreshold;
                // With RenderWidth 800, X is accepted from -10 through 810.
                var isWithinLeewayArea = e.X >= -CropOutsideLeeway &&
                                         e.Y >= -CropOutsideLeeway &&
                                         e.X <= this.FR.FluonFrame.RenderWidth + CropOutsideLeeway &&
                                         e.Y <= this.FR.FluonFrame.RenderHeight + CropOutsideLeeway;

                if (isBigEnoughToBeACrop && isWithinLeewayArea)
                {
                    this.FluonPictureBox.Cursor = Cursors.Cross;
                    this.IsCropping = true;
                }
                
                // Once started, the selection keeps following the pointer even if the drag shrinks
                // back under the threshold.
                if (this.IsCropping)
                {
                    if (isWithinLeewayArea)
                    {
                        this.AdjustCropRectangle(e);
                    }
                    else
                    {
                        // Cancelling clears IsCropping, so the following mouse-up will not zoom.
                        this.StopCropping(true);
                    }
                }
            }
        }

        private void AdjustCropRectangle(MouseEventArgs e)
        {
            this.CropWidth = MathLib.Abs(e.X - this.CropX);
            this.CropHeight = MathLib.Abs(e.Y - this.CropY);

            // Repaints the control first to erase the previous outline, because drawing through
            // CreateGraphics is not kept and is lost on the next repaint.
            this.FluonPictureBox.Refresh();
            using (Graphics g = this.FluonPictureBox.CreateGraphics())
            {
                var outerX = MathLib.Lowest(this.CropX, e.X);
                var outerY = MathLib.Lowest(this.CropY, e.Y);
                var outerWidth = this.CropWidth;
                var outerHeight = this.CropHeight;

                g.DrawRectangle(this.CropPenOuter, outerX, outerY, outerWidth, outerHeight);
                // The inner rectangle is inset by one pixel, so the white and black one-pixel
                // lines sit side by side as a two-tone border.
                g.DrawRectangle(this.CropPenInner, outerX + 1, outerY + 1, outerWidth - 2, outerHeight - 2);
            }
        }

        private void StopCropping(bool refreshImage)
        {
            if (refreshImage)
            {
                this.FluonPictureBox.Refresh();
            }
            this.IsCropping = false;

            this.FluonPictureBox.Cursor = Cursors.Arrow;
        }

        private void StopCroppingAndPerformZoom(MouseEventArgs e)
        {
            // Captured before StopCropping clears the flag.
            var wasCropping = this.IsCropping;

            this.StopCropping(true);
            if (wasCropping)
            {
                this.PerformZoom(e.X, e.Y);
            }
        }

        private void PerformZoom(int x, int y)
        {
            // Rectangles narrower or shorter than 2 pixels produce no zoom.
            if (this.CropWidth < 2 || this.CropHeight < 2)
            {
                return;
            }

            // The zoom centre is the rectangle's corner plus half its size, using integer
            // division: with anchor X 300, release X 100 and CropWidth 200, the corner is 100 and
            // the centre X is 200.
            var zoomToX = MathLib.Lowest(this.CropX, x) + this.CropWidth / 2;
            var zoomToY = MathLib.Lowest(this.CropY, y) + this.CropHeight / 2;
            // The selected width is rescaled from rendered pixels to stratum units, multiplying
            // before dividing: CropWidth 200 of a RenderWidth of 800 asks for a quarter of
            // StratumWidth.
            var zoomToWidth = this.FR.FluonFrame.StratumWidth * this.CropWidth / this.FR.FluonFrame.RenderWidth;
            var zoomToHeight = this.FR.FluonFrame.StratumHeight * this.CropHeight / this.FR.FluonFrame.RenderHeight;
            this.MB.ZoomStratum(zoomToX, zoomToY, true, 1.0, zoomToWidth, zoomToHeight);
        }
    }
}

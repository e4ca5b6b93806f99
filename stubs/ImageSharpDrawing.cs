// STAND-IN: a small working replacement for the members of SixLabors.ImageSharp.Drawing (which
// may not be used) that SignatureWriter calls: IBrush, SolidBrush, Pen, DrawingOptions and
// DrawText(options, text, font, brush, pen, location). The glyph outlines come from the font file
// through SixLabors.Fonts; System.Drawing rasterizes them into a fill mask and an outline mask
// (GDI+ runs under Mono), which are then blended with the brush and pen colors into the image.

using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Numerics;
using SixLabors.Fonts;
using SixLabors.ImageSharp.Processing;

namespace SixLabors.ImageSharp.Drawing.Processing
{
    public interface IBrush
    {
    }

    public class SolidBrush : IBrush
    {
        public SolidBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class Pen
    {
        public Pen(Color color, float strokeWidth)
        {
            Color = color;
            StrokeWidth = strokeWidth;
        }

        public Color Color { get; }

        public float StrokeWidth { get; }
    }

    public class DrawingOptions
    {
        public GraphicsOptions GraphicsOptions { get; set; } = new GraphicsOptions();
    }

    public static class DrawTextExtensions
    {
        /// <summary>
        /// Fills the text with the brush color, then draws its outline, centred on the glyph
        /// edges, with the pen. A null pen draws no outline.
        /// </summary>
        public static IImageProcessingContext DrawText(this IImageProcessingContext source, DrawingOptions options, string text, Font font, IBrush brush, Pen pen, PointF location)
        {
            using var path = new GraphicsPath(FillMode.Winding);
            TextRenderer.RenderTextTo(new GraphicsPathGlyphRenderer(path), text, new TextOptions(font) { Origin = new Vector2(location.X, location.Y) });
            if (path.PointCount == 0)
            {
                return source;
            }

            var strokeWidth = pen?.StrokeWidth ?? 0f;
            var bounds = path.GetBounds();
            var margin = (int)Math.Ceiling(strokeWidth) + 2;
            var area = Rectangle.Intersect(
                new Rectangle((int)Math.Floor(bounds.X) - margin, (int)Math.Floor(bounds.Y) - margin, (int)Math.Ceiling(bounds.Width) + 2 * margin, (int)Math.Ceiling(bounds.Height) + 2 * margin),
                new Rectangle(Point.Empty, source.GetCurrentSize()));
            if (area.Width <= 0 || area.Height <= 0)
            {
                return source;
            }

            var antialias = options?.GraphicsOptions?.Antialias ?? true;
            var fillMask = brush == null ? null : GetMask(path, area, antialias, null);
            var strokeMask = strokeWidth > 0f ? GetMask(path, area, antialias, strokeWidth) : null;
            var fillColor = brush is SolidBrush solidBrush ? (Vector4)solidBrush.Color : Vector4.Zero;
            var strokeColor = pen != null ? (Vector4)pen.Color : Vector4.Zero;
            return source.ProcessPixelRowsAsVector4((row, point) =>
            {
                var maskOffset = (point.Y - area.Y) * area.Width + (point.X - area.X);
                for (var i = 0; i < area.Width && i < row.Length; i++)
                {
                    if (fillMask != null)
                    {
                        row[i] = Blend(row[i], fillColor, fillMask[maskOffset + i]);
                    }

                    if (strokeMask != null)
                    {
                        row[i] = Blend(row[i], strokeColor, strokeMask[maskOffset + i]);
                    }
                }
            }, area);
        }

        private static Vector4 Blend(Vector4 background, Vector4 color, float coverage)
        {
            var alpha = coverage * color.W;
            return new Vector4(
                background.X + (color.X - background.X) * alpha,
                background.Y + (color.Y - background.Y) * alpha,
                background.Z + (color.Z - background.Z) * alpha,
                background.W);
        }

        /// <summary>
        /// The coverage in [0...1] of each pixel of the area, row by row: of the glyph interiors,
        /// or of the outline of the given width.
        /// </summary>
        private static float[] GetMask(GraphicsPath path, Rectangle area, bool antialias, float? strokeWidth)
        {
            using var bitmap = new System.Drawing.Bitmap(area.Width, area.Height, PixelFormat.Format32bppArgb);
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = antialias ? SmoothingMode.AntiAlias : SmoothingMode.None;
                graphics.TranslateTransform(-area.X, -area.Y);
                if (strokeWidth.HasValue)
                {
                    using var gdiPen = new System.Drawing.Pen(System.Drawing.Color.White, strokeWidth.Value) { LineJoin = LineJoin.Round };
                    graphics.DrawPath(gdiPen, path);
                }
                else
                {
                    graphics.FillPath(System.Drawing.Brushes.White, path);
                }
            }

            var mask = new float[area.Width * area.Height];
            var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, area.Width, area.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var bytes = new byte[data.Stride * area.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                for (var y = 0; y < area.Height; y++)
                {
                    for (var x = 0; x < area.Width; x++)
                    {
                        // Byte 3 of each Format32bppArgb pixel is the alpha.
                        mask[y * area.Width + x] = bytes[y * data.Stride + 4 * x + 3] / 255f;
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }

            return mask;
        }

        /// <summary>
        /// Collects the glyph outlines that SixLabors.Fonts lays out into a GDI+ path.
        /// </summary>
        private sealed class GraphicsPathGlyphRenderer : IGlyphRenderer
        {
            private readonly GraphicsPath Path;
            private Vector2 Current;

            public GraphicsPathGlyphRenderer(GraphicsPath path)
            {
                Path = path;
            }

            public void BeginText(in FontRectangle bounds)
            {
            }

            public void EndText()
            {
            }

            public bool BeginGlyph(in FontRectangle bounds, in GlyphRendererParameters parameters) => true;

            public void EndGlyph()
            {
            }

            public void BeginFigure() => Path.StartFigure();

            public void EndFigure() => Path.CloseFigure();

            public void MoveTo(Vector2 point) => Current = point;

            public void LineTo(Vector2 point)
            {
                Path.AddLine(Current.X, Current.Y, point.X, point.Y);
                Current = point;
            }

            public void QuadraticBezierTo(Vector2 secondControlPoint, Vector2 point)
            {
                // A quadratic curve is the cubic one with control points 2/3 of the way to its
                // single control point.
                var c1 = Current + 2f / 3f * (secondControlPoint - Current);
                var c2 = point + 2f / 3f * (secondControlPoint - point);
                CubicBezierTo(c1, c2, point);
            }

            public void CubicBezierTo(Vector2 secondControlPoint, Vector2 thirdControlPoint, Vector2 point)
            {
                Path.AddBezier(Current.X, Current.Y, secondControlPoint.X, secondControlPoint.Y, thirdControlPoint.X, thirdControlPoint.Y, point.X, point.Y);
                Current = point;
            }

            public TextDecorations EnabledDecorations() => TextDecorations.None;

            public void SetDecoration(TextDecorations textDecorations, Vector2 start, Vector2 end, float thickness)
            {
            }
        }
    }
}

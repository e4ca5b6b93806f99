/*
 * Draws a signature string onto an Rgb48 image in colours sampled from the pixels it will cover.
 * GetColors sizes, measures and anchors the text, then passes that rectangle, or the whole image,
 * to SignatureColorsComputer. WriteSignatureOnImage repeats the same sizing and anchoring, then
 * draws the text filled with the returned BackgroundColor and outlined with BorderColor. Font
 * size, padding and stroke width scale from the image width or the font size through
 * SignatureWriterConfiguration, and RenderAreaAnchor picks the edge or corner the text sits
 * against. CanWriteSignature gates both entry points, which return null rather than throw when the
 * font path or the text is empty.
 */
namespace Lanralor.Processing.ImageProcessing
{
    using System;
    using System.ComponentModel;
    using Lanralor.Dependz.Color;
    using Got.Libraries;
    using SixLabors.Fonts;
    using SixLabors.ImageSharp;
    using SixLabors.ImageSharp.Drawing.Processing;
    using SixLabors.ImageSharp.PixelFormats;
    using SixLabors.ImageSharp.Processing;

    public static class SignatureWriter
    {
        /// <summary>
        /// Tests only for empty strings; whether the font file exists or loads is left to
        /// FontCollection.Add. With throwError false the caller gets false and decides what to do.
        /// </summary>
        public static bool CanWriteSignature(SignatureWriterConfiguration swc, string? signature, bool throwError)
        {
            // Checked before the signature, so when both are missing the font message is the one
            // thrown.
            if (TextUtil.IsEmpty(swc.FontFilePath))
            {
                if (throwError)
                    throw new InvalidOperationException("Can't write the signature on the image because the font is missing.");
                return false;
            }
            if (TextUtil.IsEmpty(signature))
            {
                if (throwError)
                    throw new InvalidOperationException("Can't write the signature on the image because the signature / author is missing.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Colours are used as given and not resampled; to describe the pixels under the text, they
        /// must come from GetColors with the same image size, configuration and signature.
        /// </summary>
        public static SignatureResult? WriteSignatureOnImage(Image<Rgb48> image, SignatureWriterConfiguration swc, SignatureColors? signatureColors, string? signature, bool cloneImage)
        {
            // Returns null instead of throwing when the font, signature text or colours are
            // missing.
            if (!CanWriteSignature(swc, signature, false) || signatureColors == null)
                return null;

            // Bold and Italic map to one of four styles: both set gives BoldItalic, neither gives
            // Regular.
            FontStyle fontStyle = FontStyle.Regular;
            if (swc.Bold)
                fontStyle = swc.Italic ? FontStyle.BoldItalic : FontStyle.Bold;
            else
            {
                if (swc.Italic)
                    fontStyle = FontStyle.Italic;
            }

            // The render area is the whole image; padding is applied later, inside the anchor
            // computation.
            Size renderArea = new Size(image.Width, image.Height);

            DrawingOptions drawingOptions = new DrawingOptions { GraphicsOptions = new GraphicsOptions() };
            // A new collection is built and the font file loaded on every call, so no font is kept
            // between signatures.
            FontCollection fontCollection = new FontCollection();
            FontFamily family = fontCollection.Add(swc.FontFilePath);
            // Square images count as landscape; both percentages are of the width, so a
            // 4000-pixel-wide landscape at 2.5 gets a 100-point font.
            double percentage = image.Width >= image.Height ? swc.LandscapeFontSizePercentageFromRenderWidth : swc.PortraitFontSizePercentageFromRenderWidth;
            int fontSize = ComputeFontSize(renderArea.Width, percentage);
            // The same Font goes to measuring and to drawing, so the measured box matches the
            // drawn glyphs.
            Font font = new Font(family, fontSize, fontStyle);
            TextOptions textOptions = new TextOptions(font);

            FontRectangle textSize = TextMeasurer.MeasureSize(signature, textOptions);

            // Gives the top-left corner of the measured box, never negative on either axis.
            Point textPosition = GetRenderAreaAnchorPosition(swc.RenderAreaAnchor, textSize, renderArea, swc.HorizontalPaddingPercentageFromRenderWidth, swc.VerticalPaddingPercentageFromRenderWidth);
        
            // The glyphs are filled with BackgroundColor and outlined with BorderColor.
            IBrush fillBrush = GetBrush(signatureColors.BackgroundColor);
            Pen strokePen = GetPen(signatureColors.BorderColor, swc.StrokeThicknessPercentageFromFontSize, fontSize);

            // Cloning leaves the input untouched and returns a new image; otherwise the input is
            // drawn on and returned.
            if (cloneImage)
            {
                image = image.Clone(x => x.DrawText(drawingOptions, signature, font, fillBrush, strokePen, textPosition));
            }
            else
            {
                image.Mutate(x => x.DrawText(drawingOptions, signature, font, fillBrush, strokePen, textPosition));
            }

            // The colours in the result are the ones passed in, paired with either the clone or
            // the mutated input.
            return new SignatureResult(image, signatureColors);
        }

        /// <summary>
        /// Must repeat the font sizing and anchoring of WriteSignatureOnImage so the sampled area
        /// matches where the text is drawn.
        /// </summary>
        public static SignatureColors? GetColors(Image<Rgb48> image, AreaAverageColor? frameAverageColor, SignatureWriterConfiguration swc, int backgroundColorLightnessShift, int? borderColorLightnessOverrideDistance, string? signature, bool getForAllImage)
        {
            // Same gate as WriteSignatureOnImage, but no colours are required here, since this
            // method produces them.
            if (!CanWriteSignature(swc, signature, false))
                return null;

            FontStyle fontStyle = FontStyle.Regular;
            if (swc.Bold)
                fontStyle = swc.Italic ? FontStyle.BoldItalic : FontStyle.Bold;
            else
            {
                if (swc.Italic)
                    fontStyle = FontStyle.Italic;
            }

            Size renderArea = new Size(image.Width, image.Height);

            FontCollection fontCollection = new FontCollection();
            FontFamily family = fontCollection.Add(swc.FontFilePath);
            double percentage = image.Width >= image.Height ? swc.LandscapeFontSizePercentageFromRenderWidth : swc.PortraitFontSizePercentageFromRenderWidth;
            int fontSize = ComputeFontSize(renderArea.Width, percentage);
            // Only measurement is needed here, so no drawing options, brush or pen are built.
            TextOptions textOptions = new TextOptions(new Font(family, fontSize, fontStyle));

            FontRectangle textSize = TextMeasurer.MeasureSize(signature, textOptions);
            Point textPosition = GetRenderAreaAnchorPosition(swc.RenderAreaAnchor, textSize, renderArea, swc.HorizontalPaddingPercentageFromRenderWidth, swc.VerticalPaddingPercentageFromRenderWidth);

            // Unless allowed, the frame's chroma is dropped so only the pixels under the text
            // decide the colours.
            if (!swc.SignatureChromaMayUseEntireFrame)
                frameAverageColor = null;

            // A fresh computer per call keeps its per-area scratch fields apart between calls. The
            // shift and the override are ten-thousandths like the distance, so a shift of 10000 or
            // more in size makes the computer's GetColors throw InvalidOperationException.
            SignatureColorsComputer colorsComputer = new SignatureColorsComputer(image, frameAverageColor, backgroundColorLightnessShift, swc.SignatureBorderColorLightnessLowContrastDistance, borderColorLightnessOverrideDistance);
            if (getForAllImage)
            {
                // Samples every pixel of the image; the computed text position is then ignored.
                return colorsComputer.GetColors(0, 0, renderArea.Width, renderArea.Height);
            }
            // Measured size is truncated to whole pixels, so the sampled box can be slightly
            // smaller than the drawn text.
            return colorsComputer.GetColors(textPosition.X, textPosition.Y, (int)textSize.Width, (int)textSize.Height);
        }

        /// <summary>
        /// The components are passed to Rgb48 without scaling.
        /// </summary>
        private static IBrush GetBrush(PixelRgbColor paletteColor)
        {
            return new SolidBrush(new Color(new Rgb48(paletteColor.R, paletteColor.G, paletteColor.B)));
        }

        private static Pen GetPen(PixelRgbColor paletteColor, double strokeThicknessPercentageFromFontSize, int fontSize)
        {
            // A zero or negative thickness gives no pen, so the text is drawn with fill only.
            if (strokeThicknessPercentageFromFontSize <= 0.0)
                return null;

            Color color = new Color(new Rgb48(paletteColor.R, paletteColor.G, paletteColor.B));

            // Thickness is a percentage of font size: 100-point font at 2.0 gives a 2-pixel
            // outline.
            double strokeThickness = fontSize * strokeThicknessPercentageFromFontSize / 100;
            // The thickness is passed as a float, so fractional widths such as 1.5 pixels are
            // kept.
            return new Pen(color, (float)strokeThickness);
        }

        /// <summary>
        /// Callers in this class pass the full image width, so a 3000-pixel-wide portrait at 5.0
        /// gives a 150-point font.
        /// </summary>
        private static int ComputeFontSize(double textColumnWidth, double fontSizePercentageFromRenderWidth)
        {
            // Truncates toward zero, so tiny images or percentages can give a font size of 0.
            return (int)(textColumnWidth * fontSizePercentageFromRenderWidth / 100.0);
        }

        private static Point GetRenderAreaAnchorPosition(RenderAreaAnchor renderAreaAnchor, FontRectangle textSize, Size renderArea, double horizontalPaddingPercentageFromRenderWidth, double verticalPaddingPercentageFromRenderWidth)
        {
            (Size maxRenderAreaSize, int horizontalPaddingFromRenderWidth, int verticalPaddingFromRenderWidth) = GetMaxRenderAreaSize(renderArea, horizontalPaddingPercentageFromRenderWidth, verticalPaddingPercentageFromRenderWidth);

            int renderAreaWidth = renderArea.Width;
            int renderAreaHeight = renderArea.Height;
            // The text box is truncated to whole pixels before anchoring, the same truncation
            // GetColors applies to the sampled size.
            int textSizeWidth = (int)textSize.Width;
            int textSizeHeight = (int)textSize.Height;

            int tx, ty;
            switch (renderAreaAnchor)
            {
                case RenderAreaAnchor.TopCenter:
                    {
                        // Centres with integer division: a 4000-pixel image and 1001-pixel text
                        // give (4000 - 1001) / 2 = 1499.
                        tx = (renderAreaWidth - textSizeWidth) / 2;
                        // Top-centred text uses only the vertical padding; the horizontal padding
                        // plays no part when centring.
                        ty = verticalPaddingFromRenderWidth;
                        break;
                    }
                case RenderAreaAnchor.BottomCenter:
                    {
                        tx = (renderAreaWidth - textSizeWidth) / 2;
                        // Bottom edge minus text height minus padding: height 3000, text height
                        // 100 and padding 80 give 2820.
                        ty = renderAreaHeight - textSizeHeight - verticalPaddingFromRenderWidth;
                        break;
                    }
                case RenderAreaAnchor.BottomLeft:
                    {
                        // Left-aligned text starts at the horizontal padding, which is also a
                        // percentage of width.
                        tx = horizontalPaddingFromRenderWidth;
                        ty = renderAreaHeight - textSizeHeight - verticalPaddingFromRenderWidth;
                        break;
                    }
                case RenderAreaAnchor.BottomRight:
                    {
                        // Right edge minus padding minus text width: 4000 - 80 - 1001 gives 2919.
                        tx = renderAreaWidth - horizontalPaddingFromRenderWidth - textSizeWidth;
                        ty = renderAreaHeight - textSizeHeight - verticalPaddingFromRenderWidth;
                        break;
                    }
                default:
                    // Any value outside the four named anchors, such as an integer cast to the
                    // enum, throws.
                    throw new IndexOutOfRangeException("RenderAreaAnchor");
            }
            // Clamped to the top-left corner so text wider or taller than the image still starts
            // on it.
            return new Point(MathLib.Highest(tx, 0), MathLib.Highest(ty, 0));
        }

        /// <summary>
        /// Converts the padding percentages to pixels and returns the space left inside both
        /// paddings: a 4000 by 3000 image at 2% gives 80 pixels each way and 3840 by 2840.
        /// </summary>
        private static (Size maxRenderArea, int horizontalPaddingFromRenderWidth, int verticalPaddingFromRenderWidth) GetMaxRenderAreaSize(Size renderArea, double horizontalPaddingPercentageFromRenderWidth, double verticalPaddingPercentageFromRenderWidth)
        {
            int renderAreaWidth = renderArea.Width;
            int renderAreaHeight = renderArea.Height;

            // Truncated toward zero: 2.5% of 1001 is 25.025, which becomes 25 pixels.
            int horizontalPaddingFromRenderWidth = (int)(renderAreaWidth * horizontalPaddingPercentageFromRenderWidth / 100.0);
            // Vertical padding is also a percentage of width, not height: 2% of a 4000-pixel width
            // gives 80 pixels.
            int verticalPaddingFromRenderWidth = (int)(renderAreaWidth * verticalPaddingPercentageFromRenderWidth / 100.0);

            int maxRenderAreaWidth = MathLib.Highest(renderAreaWidth - (2 * horizontalPaddingFromRenderWidth), 0);
            int maxRenderAreaHeight = MathLib.Highest(renderAreaHeight - (2 * verticalPaddingFromRenderWidth), 0);

            return (new Size(maxRenderAreaWidth, maxRenderAreaHeight), horizontalPaddingFromRenderWidth, verticalPaddingFromRenderWidth);
        }
    }

    /// <summary>
    /// Settings read by SignatureWriter. Initializers and DefaultValue attributes carry the same
    /// defaults. SignatureWriter itself never calls Validate, so its ranges hold only when a caller
    /// runs it.
    /// </summary>
    public class SignatureWriterConfiguration
    {
        /// <summary>
        /// Upper bound for both font size percentages; Validate accepts values above 0 up to and
        /// including it.
        /// </summary>
        public const double FontSizePercentageFromRenderWidthMax = 10.0;
        /// <summary>
        /// Upper bound for the stroke thickness; 0 is also accepted and gives text with no outline.
        /// </summary>
        public const double StrokeThicknessPercentageFromFontSizeMax = 10.0;
        /// <summary>
        /// Padding up to 50% per side can consume the whole width; the computed max size is then
        /// clamped at 0.
        /// </summary>
        public const double PaddingPercentageMax = 50.0;

        /// <summary>
        /// An empty path makes CanWriteSignature fail, so both entry points return null until a
        /// font is set.
        /// </summary>
        [DefaultValue("")]
        public string FontFilePath { get; set; } = "";
        [DefaultValue(2.5)]
        public double LandscapeFontSizePercentageFromRenderWidth { get; set; } = 2.5;
        /// <summary>
        /// Both defaults are of width: a 2000-pixel-wide portrait at 5.0 gets 100 points, the same
        /// as a 4000-pixel-wide landscape at 2.5.
        /// </summary>
        [DefaultValue(5.0)]
        public double PortraitFontSizePercentageFromRenderWidth { get; set; } = 5.0;
        [DefaultValue(2.0)]
        public double StrokeThicknessPercentageFromFontSize { get; set; } = 2.0;
        [DefaultValue(2.0)]
        public double HorizontalPaddingPercentageFromRenderWidth { get; set; } = 2.0;
        [DefaultValue(2.0)]
        public double VerticalPaddingPercentageFromRenderWidth { get; set; } = 2.0;
        [DefaultValue(RenderAreaAnchor.BottomRight)]
        public RenderAreaAnchor RenderAreaAnchor { get; set; } = RenderAreaAnchor.BottomRight;
        [DefaultValue(false)]
        public bool Bold { get; set; } = false;
        [DefaultValue(false)]
        public bool Italic { get; set; } = false;
        /// <summary>
        /// Only GetColors reads this; when false, the frame average passed in is discarded before
        /// sampling.
        /// </summary>
        [DefaultValue(false)]
        public bool SignatureChromaMayUseEntireFrame { get; set; } = false;
        /// <summary>
        /// Ten-thousandths of lightness; 1500 is 0.15. Validate permits 0, which the colour
        /// computer rejects.
        /// </summary>
        [DefaultValue(1500)]
        public int SignatureBorderColorLightnessLowContrastDistance { get; set; } = 1500;

        /// <summary>
        /// Identifies a configuration by its font path; a null path yields an empty string.
        /// </summary>
        public override string ToString()
        {
            return this.FontFilePath ?? "";
        }

        /// <summary>
        /// Checks each range in turn and throws ArgumentOutOfRangeException at the first value
        /// outside it. Font size must be above 0, while the other settings may be 0.
        /// </summary>
        public void Validate()
        {
            if (this.LandscapeFontSizePercentageFromRenderWidth <= 0.0 || this.LandscapeFontSizePercentageFromRenderWidth > FontSizePercentageFromRenderWidthMax)
                throw new ArgumentOutOfRangeException($"LandscapeFontSizePercentageFromRenderWidth <= 0 || LandscapeFontSizePercentageFromRenderWidth > {FontSizePercentageFromRenderWidthMax}");
            if (this.PortraitFontSizePercentageFromRenderWidth <= 0.0 || this.PortraitFontSizePercentageFromRenderWidth > FontSizePercentageFromRenderWidthMax)
                throw new ArgumentOutOfRangeException($"PortraitFontSizePercentageFromRenderWidth <= 0 || PortraitFontSizePercentageFromRenderWidth > {FontSizePercentageFromRenderWidthMax}");
            if (this.StrokeThicknessPercentageFromFontSize < 0.0 || this.StrokeThicknessPercentageFromFontSize > StrokeThicknessPercentageFromFontSizeMax)
                throw new ArgumentOutOfRangeException($"StrokeThicknessPercentageFromFontSize < 0 || StrokeThicknessPercentageFromFontSize > {StrokeThicknessPercentageFromFontSizeMax}");
            if (HorizontalPaddingPercentageFromRenderWidth < 0.0 || HorizontalPaddingPercentageFromRenderWidth > PaddingPercentageMax)
                throw new ArgumentOutOfRangeException($"HorizontalPaddingPercentageFromRenderWidth < 0 || HorizontalPaddingPercentageFromRenderWidth > {PaddingPercentageMax}");
            if (VerticalPaddingPercentageFromRenderWidth < 0.0 || VerticalPaddingPercentageFromRenderWidth > PaddingPercentageMax)
                throw new ArgumentOutOfRangeException($"VerticalPaddingPercentageFromRenderWidth < 0 || VerticalPaddingPercentageFromRenderWidth > {PaddingPercentageMax}");
            if (SignatureBorderColorLightnessLowContrastDistance < 0 || SignatureBorderColorLightnessLowContrastDistance > 10000)
                throw new ArgumentOutOfRangeException($"SignatureBorderColorLightnessLowContrastDistance < 0 || SignatureBorderColorLightnessLowContrastDistance > {10000}");
        }
    }

    /// <summary>
    /// Values 0 to 3 in declaration order; GetRenderAreaAnchorPosition has a case for each.
    /// </summary>
    public enum RenderAreaAnchor : int
    {
        TopCenter,
        BottomCenter,
        BottomLeft,
        BottomRight,
    }
}

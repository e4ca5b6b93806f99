/*
 * Derives signature colors for a rectangle of an Rgb48 image. The rectangle's pixels are summed
 * into an AreaAverageColor that is seeded with the frame's chromatic average. From that, a
 * background color is made by shifting lightness in HCJ space, and a border color is placed a
 * lightness distance away from that background. The integer settings are in ten-thousandths and
 * become fractions only inside GetColors. ComputeAreaAverageColor hands the rectangle and
 * accumulator to PixelAction through instance fields, so calls on one instance must not overlap.
 */
namespace Lanralor.Processing.ImageProcessing
{
    using System;
    using Lanralor.Dependz.Color;
    using Got.Libraries;
    using SixLabors.ImageSharp;
    using SixLabors.ImageSharp.PixelFormats;

    public class SignatureColorsComputer
    {
        /// <summary>
        /// Settings are stored unscaled; for example, a backgroundColorLightnessShift of 2500 later
        /// becomes a shift of 0.25 in GetColors.
        /// </summary>
        public SignatureColorsComputer(Image<Rgb48> image, AreaAverageColor frameAverageColor, int backgroundColorLightnessShift, int borderColorLightnessLowContrastDistance, int? borderColorLightnessOverrideDistance)
        {
            this.Image = image;
            this.FrameAverageColor = frameAverageColor;
            this.BackgroundColorLightnessShift = backgroundColorLightnessShift;
            this.BorderColorLightnessLowContrastDistance = borderColorLightnessLowContrastDistance;
            this.BorderColorLightnessOverrideDistance = borderColorLightnessOverrideDistance;
        }

        private readonly Image<Rgb48> Image;
        private readonly AreaAverageColor FrameAverageColor;
        private readonly int BackgroundColorLightnessShift;
        private readonly int BorderColorLightnessLowContrastDistance;
        /// <summary>
        /// When null, the border lightness comes from the low-contrast distance rule instead of a
        /// fixed offset from the background.
        /// </summary>
        private readonly int? BorderColorLightnessOverrideDistance;

        /// <summary>
        /// The returned SignatureColors carries the area average, both derived colors and the raw
        /// integer settings, so callers can see which settings produced the colors.
        /// </summary>
        public SignatureColors GetColors(int left, int top, int width, int height)
        {
            AreaAverageColor averageColor = this.ComputeAreaAverageColor(left, top, width, height);

            PixelRgbColor allPixelsAverageBackgroundColor = averageColor.GetAllPixelsAverageColor();
            PixelRgbColor? chromaticColor = averageColor.ChromaticColor;

            // For example, 1500 becomes 0.15; the setting must lie strictly between -10000 and
            // 10000, or GetBackgroundColorWithLightnessShift throws.
            double backgroundColorLightnessShift = this.BackgroundColorLightnessShift / 10000.0;
            // This must end up strictly inside (0, 1), so the integer setting must be 1 to 9999.
            double signatureBorderColorLightnessLowContrastDistance = this.BorderColorLightnessLowContrastDistance / 10000.0;
            double? borderColorLightnessOverrideDistance = this.BorderColorLightnessOverrideDistance.HasValue ? this.BorderColorLightnessOverrideDistance.Value / 10000.0 : (double?)null;

            PixelRgbColor backgroundColorWithLightnessShift = this.GetBackgroundColorWithLightnessShift(allPixelsAverageBackgroundColor, backgroundColorLightnessShift);
            // The all-pixel average is passed in the second position and the area's chromatic
            // color in the third, and the border hue and chroma are chosen between these two.
            PixelRgbColor borderColorWithLightnessLowContrastDistance = this.GetBorderColorWithLightnessLowContrastDistance(backgroundColorWithLightnessShift, allPixelsAverageBackgroundColor, chromaticColor, signatureBorderColorLightnessLowContrastDistance, borderColorLightnessOverrideDistance);

            return new SignatureColors(averageColor, backgroundColorWithLightnessShift, borderColorWithLightnessLowContrastDistance,
                                       this.BackgroundColorLightnessShift, this.BorderColorLightnessLowContrastDistance, this.BorderColorLightnessOverrideDistance);
        }

        /// <summary>
        /// Scratch state shared with PixelAction, because the ProcessPixelRows callback receives
        /// only the accessor; every ComputeAreaAverageColor call overwrites it.
        /// </summary>
        private int AccessorAreaLeft;
        private int AccessorAreaTop;
        private int AccessorAreaWidth;
        private int AccessorAreaHeight;
        private AreaAverageColor AccessorAreaColor;

        private AreaAverageColor ComputeAreaAverageColor(int left, int top, int width, int height)
        {
            this.AccessorAreaLeft = left;
            this.AccessorAreaTop = top;
            this.AccessorAreaWidth = width;
            this.AccessorAreaHeight = height;
            // A fresh accumulator is made on each call, seeded with the frame's chromatic average,
            // or with null when there is no frame average.
            this.AccessorAreaColor = new AreaAverageColor(this.FrameAverageColor?.GetChromaticPixelsAverageColor());

            // PixelAction runs inside ProcessPixelRows and reads the rectangle from the fields set
            // just above, so they must be assigned first.
            this.Image.ProcessPixelRows(this.PixelAction);

            return this.AccessorAreaColor;
        }

        private void PixelAction(PixelAccessor<Rgb48> accessor)
        {
            // Rows run from top to top + height - 1, and a height of zero or less adds nothing. No
            // clipping is done, so the rectangle must lie inside the image.
            for (int y = this.AccessorAreaTop; y < this.AccessorAreaTop + this.AccessorAreaHeight; y++)
            {
                Span<Rgb48> pixelRow = accessor.GetRowSpan(y);

                for (int x = this.AccessorAreaLeft; x < this.AccessorAreaLeft + this.AccessorAreaWidth; x++)
                {
                    // Get a reference to the pixel at position x.
                    ref Rgb48 pixel = ref pixelRow[x];
                    // Each channel is the raw 16-bit Rgb48 value, from 0 to 65535.
                    this.AccessorAreaColor.AddPixelColor(pixel.R, pixel.G, pixel.B);
                }
            }
        }

        /// <summary>
        /// Keeps hue and chroma and adds the shift to J, clamped to [0, 1]; for example, J 0.9 with
        /// a shift of 0.2 gives 1.1, clamped to 1.0.
        /// </summary>
        private PixelRgbColor GetBackgroundColorWithLightnessShift(PixelRgbColor backgroundBaseColor, double shift)
        {
            if (shift <= -1.0 || shift >= 1.0)
                throw new InvalidOperationException($"The lightness shift must be within (-1...1), not {shift}.");

            ColorManagement.ColorModels.IHcj backgroundBaseHcjColor = ColorManagement.Conversions.HcjConverter.FromRgb(backgroundBaseColor.ToRgbScalar());

            ColorManagement.ColorModels.IHcj backgroundShiftedHcjColor = new ColorManagement.ColorModels.Hcj(backgroundBaseHcjColor.H, backgroundBaseHcjColor.C, MathLib.Limit(backgroundBaseHcjColor.J + shift, 0, 1));
            ColorManagement.ColorModels.IRgbScalar backgroundShiftedRgbColor = ColorManagement.Conversions.HcjConverter.ToRgb(backgroundShiftedHcjColor);
            return PixelRgbColor.FromRgbScalar(backgroundShiftedRgbColor);
        }

        /// <summary>
        /// Hue and chroma come from the more chromatic of the two given colors, and lightness comes
        /// from the background's J plus or minus a distance.
        /// </summary>
        private PixelRgbColor GetBorderColorWithLightnessLowContrastDistance(PixelRgbColor backgroundColor, PixelRgbColor signatureChromaticColor, PixelRgbColor? frameChromaticColor, double lowContrastDistance, double? overrideDistance)
        {
            if (lowContrastDistance <= 0.0 || lowContrastDistance >= 1.0)
                throw new InvalidOperationException($"The lightness distance must be within (0...1), not {lowContrastDistance}.");

            if (overrideDistance != null)
            {
                if (overrideDistance.Value <= -1.0 || overrideDistance.Value >= 1.0)
                    throw new InvalidOperationException($"The override lightness distance must be within (-1...1), not {overrideDistance.Value}.");
            }

            ColorManagement.ColorModels.IHcj backgroundHcj = ColorManagement.Conversions.HcjConverter.FromRgb(backgroundColor.ToRgbScalar());
            ColorManagement.ColorModels.IHcj signatureHcjColor = ColorManagement.Conversions.HcjConverter.FromRgb(signatureChromaticColor.ToRgbScalar());
            ColorManagement.ColorModels.IHcj frameHcjColor = frameChromaticColor != null ? ColorManagement.Conversions.HcjConverter.FromRgb(frameChromaticColor.Value.ToRgbScalar()) : null;

            double hue;
            double chroma;
            // On equal chroma, or when there is no third color, the second parameter's hue and
            // chroma are used.
            if (frameHcjColor != null && frameHcjColor.C > signatureHcjColor.C)
            {
                hue = frameHcjColor.H;
                chroma = frameHcjColor.C;
            }
            else
            {
                hue = signatureHcjColor.H;
                chroma = signatureHcjColor.C;
            }

            double contrastLightness;
            if (overrideDistance != null)
            {
                // For example, J 0.3 with an override of -0.5 gives -0.2, which is clamped to 0.
                contrastLightness = MathLib.Limit(backgroundHcj.J + overrideDistance.Value, 0, 1);
            }
            else
            {
                // A light background tries to go lighter first; for example, J 0.8 with a distance
                // of 0.3 exceeds 1 at 1.1, so the darker value, 0.8 - 0.3, is taken instead.
                if (backgroundHcj.J >= 0.5)
                {
                    contrastLightness = backgroundHcj.J + lowContrastDistance <= 1.0 ? backgroundHcj.J + lowContrastDistance : MathLib.Highest(backgroundHcj.J - lowContrastDistance, 0);
                }
                else
                {
                    // A dark background tries to go darker first; for example, J 0.2 with a
                    // distance of 0.3 would be -0.1, so the lighter value, 0.2 + 0.3, is taken
                    // instead.
                    contrastLightness = backgroundHcj.J - lowContrastDistance >= 0.0 ? backgroundHcj.J - lowContrastDistance : MathLib.Lowest(backgroundHcj.J + lowContrastDistance, 1);
                }
            }

            ColorManagement.ColorModels.IHcj lowContrastHcjRegular = new ColorManagement.ColorModels.Hcj(hue, chroma, contrastLightness);
            ColorManagement.ColorModels.IRgbScalar lowContrastRgbColorRegular = ColorManagement.Conversions.HcjConverter.ToRgb(lowContrastHcjRegular);
            PixelRgbColor lowContrastColorRegular = PixelRgbColor.FromRgbScalar(lowContrastRgbColorRegular);

            return lowContrastColorRegular;
        }
    }
}

/*
 * Antialiasing settings: the mode, block width, color-distance threshold and a pixel-count skip
 * limit, with cloning and a per-render decision.
 */
namespace Lanralor.Dependz
    {
    public interface IAntialiasingConfiguration
        {
        AntialiasingMode Mode { get; set; }

        int BlockWidth { get; set; }

        double ColorDistance { get; set; }

        int SkipWhenPixelsBelowColorDistance { get; set; }

        IAntialiasingConfiguration Clone();

        bool GetApplyAntialiasing( bool generateAnimation );
        }
    }

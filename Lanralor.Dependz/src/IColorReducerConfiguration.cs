/*
 * Settings of one color reducer: an active flag, a name, S1 and S2, frequency, palette coverage,
 * optional kaleidoscope and unescaped-pixel values, and cloning.
 */
using ColorManagement.ColorModels;


using Got.Libraries;

using Newtonsoft.Json;




namespace Lanralor.Dependz
    {
    public interface IColorReducerConfiguration : IScriptConfigurationContainer
        {
        bool IsActive { get; set; }

        string Name { get; set; }

        double S1 { get; set; }

        double S2 { get; set; }

        double Frequency { get; set; }

        ReducedColorKaleidoscopeMode? Kaleidoscope { get; set; }

        /// <summary>
        /// Null leaves these two unset; both are also animatable for each color reducer range.
        /// </summary>
        double? UnescapedPixelsFrequency { get; set; }

        double? UnescapedPixelsReducedColorOffset { get; set; }

        double PaletteCoverage { get; set; }

        IColorReducerConfiguration Clone();
        }
    }

using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz
    {
    /// <summary>
    /// This interface represents a set of methods that are implemented by IScript classes that get
    /// mapped onto ColorExtractors in Configuration.
    /// 
    /// The Implementation-Specific Scripting mechanism using this interface is fully described in the file:
    /// 
    ///     Color\Configuration\ImplementationSpecificScripting.cs
    ///
    /// </summary>
    public interface IColorExtractor : IScript
        {
        /// <summary>
        /// Determines if this Color Extractor supports affecting the Support Color Determinant.
        /// </summary>
        bool SupportsAffectedSupportColorDeterminant { get; }

        /// <summary>
        /// The flag must agree with SupportsAffectedSupportColorDeterminant.
        /// </summary>
        void Validate( IFluonConfiguration fc, bool affectsSupportColorDeterminant );

        void InitializeGlobalState( IFluonConfiguration fc, bool affectsSupportColorDeterminant );

        /// <summary>
        /// Produces the pixel's color from the color determinant.
        /// </summary>
        ExtractedColor Extract( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a );
        }
    }

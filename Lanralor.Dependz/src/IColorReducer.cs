using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz
    {
    /// <summary>
    /// This interface represents a set of methods that are implemented by IScript classes that get
    /// mapped onto ColorReducers in Configuration.
    /// 
    /// The Implementation-Specific Scripting mechanism using this interface is fully described in the file:
    /// 
    ///     Color\Configuration\ImplementationSpecificScripting.cs
    ///
    /// </summary>
    public interface IColorReducer : IScript
        {
        /// <summary>
        /// Determines if this Color Reducer supports double values above the unitary interval at its input.
        /// NOTE: If every Color Reducer used supports it, the Saturation calculated mdn is normalized linearly 
        /// by the absolute value of the highest calculated value in the domain. Otherwise, it is normalized 
        /// linearly by the calculated max::inf - calculated min::0.
        /// </summary>
        bool SupportsSupraunitaryInputValues { get; }

        /// <summary>
        /// Determines if this Color Reducer affects the Support Color Determinant. This is non-optional for
        /// Color Extractors (they must either support or not support an affected Support Color Determinant),
        /// but could be optional for Color Reducers (in which case, false may be used).
        /// </summary>
        bool AffectsSupportColorDeterminant { get; }

        /// <summary>
        /// Called with the reducer's own configuration, before global and per-frame initialization.
        /// </summary>
        void Validate( IFluonConfiguration fc, IColorReducerConfiguration crp );

        void InitializeGlobalState( IFluonConfiguration fc, IColorReducerConfiguration crp );

        /// <summary>
        /// Called for each frame, after InitializeGlobalState.
        /// </summary>
        void InitializeFrameState( IFluonConfiguration fc, IColorReducerConfiguration crp );

        /// <summary>
        /// Maps a value x for one pixel into the unit interval, which the color stage consumes.
        /// </summary>
        double ReduceToUnitary( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x );
        }
    }

using Lanralor.Dependz.Color;
using Got.Libraries;
using System;

namespace Lanralor.Dependz.MdnReducers
{
    /// <summary>
    /// Provides an abstract base class for reducers that accumulates a color determinant from an MDN iterator.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnReducerWithAccumulator<TScriptConfiguration> : MdnReducer<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// The preconditions match FractionalIterations: an escaper name must be set, and the
        /// escape threshold must differ from zero by more than 1E-12.
        /// </summary>
        public override void Validate( IFluonConfiguration fc )
        {
            base.Validate( fc );

            if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
                throw new ArgumentException( "MdnReducerWithAccumulator: MdnEscaperName is missing" );

            if( MathLib.IsZeroWithinEps( fc.EscapeThreshold, MathLib.EqualityPrecision ) )
                throw new ArgumentException( "MdnReducerWithAccumulator: EscapeThreshold == 0" );
        }

        /// <summary>
        /// The accumulated a.Main is handed to Replace on a. hasEscaped and the iteration state are
        /// not consulted.
        /// </summary>
        public override ColorDeterminant Reduce( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped ) => a.Replace( a.Main );
    }

    /// <summary>
    /// Provides an abstract base class for reducers that accumulates a color determinant from an MDN iterator where the MDN has escaped when the evolution factor ev is equal to the escape threshold E_t.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnReducerWithAccumulatorThatAvoidsEvEtConvergence<TScriptConfiguration> :
        MdnReducerWithAccumulator<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Escapes when ev is within 1E-14 of the escape threshold. With threshold 2.0, ev 2.0 +
        /// 1E-15 counts as escaped.
        /// </summary>
        public override bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri ) =>
            MathLib.IsEqualWithinEps( ev, fc.EscapeThreshold, DependzConstants.EqualityPrecisionThatAvoidsConvergence );
    }

    /// <summary>
    /// Provides an abstract base class for reducers that accumulates a color determinant from an MDN iterator where the MDN has escaped when the evolution factor ev is equal to the evolution factor of the prior iteration evp.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class MdnReducerWithAccumulatorThatAvoidsEvEvpConvergence<TScriptConfiguration> :
        MdnReducerWithAccumulator<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Escapes when ev is within 1E-14 of the prior iteration's evp; the escape threshold plays
        /// no part here.
        /// </summary>
        public override bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri ) =>
            MathLib.IsEqualWithinEps( ev, evp, DependzConstants.EqualityPrecisionThatAvoidsConvergence );
    }
}

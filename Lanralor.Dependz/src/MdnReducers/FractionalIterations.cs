using Lanralor.Dependz.Color;
using Got.Libraries;
using System;

namespace Lanralor.Dependz.MdnReducers
{
    /// <summary>
    /// Provides an abstract base class for reducers where fractional iterations are lerped from the iterator state.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    /// <remarks>This reduction coordinate is thus computed with some external function of the internal iterator state.</remarks>
    public abstract class FractionalIterations<TScriptConfiguration> : MdnReducer<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// An escaper name and a non-zero escape threshold are required. Anything within 1E-12 of
        /// zero is rejected, so a threshold of 5E-13 throws.
        /// </summary>
        public override void Validate( IFluonConfiguration fc )
        {
            base.Validate( fc );

            if( string.IsNullOrEmpty( fc.MdnEscaperName ) )
                throw new ArgumentException( "FractionalIterations: MdnEscaperName is missing" );

            if( MathLib.IsZeroWithinEps( fc.EscapeThreshold, MathLib.EqualityPrecision ) )
                throw new ArgumentException( "FractionalIterations: EscapeThreshold == 0" );
        }

        public override ColorDeterminant Reduce( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped )
        {
            // Whatever the subclass computes is handed to Replace on a; nothing is accumulated
            // here.
            return a.Replace( IterationFraction( fx, fc, px, x, y, yp, ev, evp, a, ri, hasEscaped ) );
        }


        protected abstract double IterationFraction( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped );
    }

    /// <summary>
    /// Provides an abstract base class for reducers where the MDN has escaped when the evolution factor ev is equal to the escape threshold E_t.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class FractionalIterationsThatAvoidsEvEtConvergence<TScriptConfiguration> :
        FractionalIterations<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Escape means ev equals the threshold within 1E-14, a tighter band than the 1E-12 zero
        /// check in Validate. With threshold 4.0, ev 4.0 + 5E-15 escapes but ev 4.0 + 2E-14 does
        /// not.
        /// </summary>
        public override bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri ) =>
        MathLib.IsEqualWithinEps( ev, fc.EscapeThreshold, DependzConstants.EqualityPrecisionThatAvoidsConvergence );
    }

    /// <summary>
    /// Provides an abstract base class for reducers where the MDN has escaped when the evolution factor ev is equal to the evolution factor of the prior iteration evp.
    /// </summary>
    /// <typeparam name="TScriptConfiguration">Type of the script configuration that is specific to the used scripts.</typeparam>
    public abstract class FractionalIterationsThatAvoidsEvEvpConvergence<TScriptConfiguration> :
        FractionalIterations<TScriptConfiguration>
        where TScriptConfiguration : class, IScriptConfiguration
    {
        /// <summary>
        /// Escape means ev equals the prior evp within 1E-14, so the evolution factor has stopped
        /// changing between iterations. The threshold is not consulted here.
        /// </summary>
        public override bool HasEscaped( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri ) =>
        MathLib.IsEqualWithinEps( ev, evp, DependzConstants.EqualityPrecisionThatAvoidsConvergence );
    }
}

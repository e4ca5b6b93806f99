using Got.Libraries;

namespace Lanralor.Dependz.Color
{
    /// <summary>
    /// The value that decides a pixel's colour: a main scalar and a support scalar (the second
    /// colour coordinate some extractors read, such as a hue). Every operation returns a new value.
    /// </summary>
    public readonly struct ColorDeterminant
    {
        public double Main { get; }

        public double Support { get; }

        public ColorDeterminant( double main )
            : this( main, 0 )
        {
        }

        public ColorDeterminant( double main, double support )
        {
            Main = main;
            Support = support;
        }

        /// <summary>
        /// Replaces the main value and keeps the support.
        /// </summary>
        public ColorDeterminant Replace( double main ) => new ColorDeterminant( main, Support );

        /// <summary>
        /// Replaces the support value and keeps the main one.
        /// </summary>
        public ColorDeterminant ReplaceSupport( double support ) => new ColorDeterminant( Main, support );

        /// <summary>
        /// Adds to the main value and keeps the support.
        /// </summary>
        public ColorDeterminant Add( double value ) => new ColorDeterminant( Main + value, Support );

        /// <summary>
        /// True when either value is NaN or infinite.
        /// </summary>
        public bool HasError() => MathLib.HasError( Main ) || MathLib.HasError( Support );
    }
}

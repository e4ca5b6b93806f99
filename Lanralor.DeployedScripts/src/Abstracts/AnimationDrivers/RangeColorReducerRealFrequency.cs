/*
 * Abstract animation driver that checks both target endpoints of its thread are positive and not
 * equal. On each frame it writes the progress value supplied by the TranslateScalar base into the
 * Frequency of a color reducer, which a subclass picks through GetColorReducer.
 */
using Got.Libraries;

namespace Lanralor.DeployedScripts.DeployedScripts.Abstracts.AnimationDrivers
{
    public abstract class
    RangeColorReducerRealFrequency
        : Dependz.AnimationDrivers.TranslateScalar<
            Dependz.Configuration.DummyScriptConfiguration
        >
    {
        public
        override
        void
        Validate(
            Dependz.IFluonConfiguration fc,
            Dependz.IAnimationSegmentConfiguration asc,
            Dependz.IAnimationThreadConfiguration atc
        )
        {
            base.Validate( fc, asc, atc );
            // Zero fails along with negatives, so a beginning of 0 is rejected even when the end
            // is 5.
            if ( atc.TargetValueBeginning <= 0 )
            {
                throw
                    new System.ArgumentException(
                        $"{nameof( RangeColorReducerRealFrequency )}" +
                        $": {nameof( atc )}.{nameof( atc.TargetValueBeginning )} <= 0"
                    );
            }
            if ( atc.TargetValueEnd <= 0 )
            {
                throw
                    new System.ArgumentException(
                        $"{nameof( RangeColorReducerRealFrequency )}" +
                        $": {nameof( atc )}.{nameof( atc.TargetValueEnd )} <= 0"
                    );
            }
            // Endpoints within MathLib.EqualityPrecision of each other count as equal and are
            // rejected; beginning 2 with end 2 throws, while 0.5 with 4 passes.
            if ( MathLib.IsEqualWithinEps(
                    atc.TargetValueBeginning,
                    atc.TargetValueEnd,
                    MathLib.EqualityPrecision
                    )
            )
            {
                throw
                    new System.ArgumentException(
                        $"{nameof( RangeColorReducerRealFrequency )}" +
                        $": {nameof( atc )}.{nameof( atc.TargetValueBeginning )} != {nameof( atc )}.{nameof( atc.TargetValueEnd )}"
                    );
            }
        }

        protected override void
        SetScalar(
            Dependz.IFluonContext fx,
            Dependz.IFluonConfiguration fcFrame,
            Dependz.IAnimationThreadConfiguration atc,
            double progress
        )
        {
            GetColorReducer( fcFrame ).Frequency = progress;
        }

        /// <summary>
        /// Each subclass returns the reducer, held on the frame configuration, whose Frequency is
        /// animated.
        /// </summary>
        protected abstract Dependz.IColorReducerConfiguration GetColorReducer( Dependz.IFluonConfiguration fcFrame );
    }
}

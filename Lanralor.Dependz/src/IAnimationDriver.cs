/*
 * Contract for animation drivers. It covers validation against segment and thread settings, global
 * state setup, a per-frame write into the frame's configuration, and a transform of each stratum
 * point.
 */
using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz
    {
    public interface IAnimationDriver : IScript
        {
        void  Validate( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc );

        void  InitializeGlobalState( IFluonConfiguration fc, IAnimationSegmentConfiguration asc, IAnimationThreadConfiguration atc );

        void  AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx );

        /// <summary>
        /// Returns the point to use; the translate and zoom drivers return their input unchanged.
        /// </summary>
        Mdn   AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn stratumPoint );
        }
    }

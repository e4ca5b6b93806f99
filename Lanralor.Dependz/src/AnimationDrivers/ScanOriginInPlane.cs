using Newtonsoft.Json;

using Got.Libraries;

using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver changes the ColorRenderer's DomainOrigin on two arbitrary axes. 
    /// The user must provide the class itself (not only an instance), which must contain a 
    /// parameterless constructor:
    /// 
    ///     - ScanOriginInPlane() : base( axis1, axis2 )
    ///     {
    ///         // nothing to do here
    ///     }
    /// 
    /// This class is intended to be used during scanning of the domain in which the "Apparent Width" 
    /// and "Apparent Height" can be specified.
    /// 
    /// </summary>
    public abstract class ScanOriginInPlane : ScanInPlane
        {
        /// <summary>
        /// Sets both plane coordinates of the frame's DomainOrigin in one call, so Axis1 and Axis2
        /// always move together from the same point.
        /// </summary>
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            ( double x, double y ) = GetPointInRectangle( atc, afx );
            // Only fcFrame is written; fcSegment stays as the segment's starting configuration for
            // every frame.
            fcFrame.DomainOrigin.SetOnAxes( Axis1, x, Axis2, y );
            }

        /// <summary>
        /// Protected so only subclasses can build it; each subclass supplies its axes through the
        /// base.
        /// </summary>
        protected ScanOriginInPlane()
            {}
        }
    }

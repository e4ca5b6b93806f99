namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver scans a rectangle with the FluonGenerator M1's coordinates
    /// on two axes that the subclass fixes.
    /// </summary>
    public abstract class ScanFluonGeneratorM1InPlane : ScanInPlane
        {
        public override void AffectFluonConfigurationOfFrame( IFluonContext fx, IFluonConfiguration fcSegment, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            ( double x, double y ) = GetPointInRectangle( atc, afx );
            fcFrame.FluonGeneratorM1.SetOnAxes( Axis1, x, Axis2, y );
            }
        }
    }

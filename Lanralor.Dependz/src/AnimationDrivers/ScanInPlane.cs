using Got.Libraries;

using Lanralor.Dependz.Configuration;




namespace Lanralor.Dependz.AnimationDrivers
    {
    /// <summary>
    /// This abstract Animation Driver scans a rectangle of the plane given by two axes, such as
    /// the plane of the DomainOrigin; subclasses fix the axes and what the point moves. The
    /// rectangle is centred on 0 with width S1 along Axis1 and height S2 along Axis2.
    /// </summary>
    public abstract class ScanInPlane : AnimationDriver<DummyScriptConfiguration>
        {
        protected abstract int Axis1 { get; }

        protected abstract int Axis2 { get; }



        /// <summary>
        /// The progress, eased from TargetValueBeginning to TargetValueEnd (0 to 1 for a whole
        /// scan), runs the point through the rectangle row by row from the top: the rows are one
        /// stratum height apart, so successive rows show adjacent bands, and they are run in
        /// alternate directions, left to right first, so the point never jumps across the
        /// rectangle. With a height lower than the stratum's, the single row is the middle line.
        /// </summary>
        protected (double, double) GetPointInRectangle( IAnimationThreadConfiguration atc, IAnimationFrameContext afx )
            {
            double progress = AnimationLib.GetProgress( afx.SegmentFrameCount, afx.SegmentFrameIndex, atc.TargetValueBeginning, atc.TargetValueEnd, atc.BoundariesAccelerationMode, atc.BoundariesAcceleration );
            int rowCount = afx.StratumHeight > 0 ? (int)( atc.S2 / afx.StratumHeight ) + 1 : 1;
            double rowsProgress = progress * rowCount;
            int row = ( (int)System.Math.Floor( rowsProgress ) ).Limit( 0, rowCount - 1 );
            double rowFraction = rowsProgress - row;
            double xFraction = row % 2 == 0 ? rowFraction : 1 - rowFraction;

            return ( atc.S1 * ( xFraction - 0.5 ), afx.StratumHeight * ( ( rowCount - 1 ) / 2.0 - row ) );
            }

        /// <summary>
        /// Scanning changes configuration only; stratum points pass through unchanged.
        /// </summary>
        public override Mdn AffectStratumPoint( IFluonContext fx, IAnimationThreadConfiguration atc, IAnimationFrameContext afx, Mdn x )
            => x;
        }
    }

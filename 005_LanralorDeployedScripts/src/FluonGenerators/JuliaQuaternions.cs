using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class JuliaQuaternions : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        /// <summary>
        /// s1 must be a whole number of at least 2, because it sets the count of Hamilton products.
        /// </summary>
        public override void Validate( IFluonConfiguration fc )
        {
            base.Validate( fc );

            if ( fc.FluonGeneratorS1 < 2 || !MathLib.IsInteger( fc.FluonGeneratorS1 ) )
            {
                throw new ArgumentException( "JuliaQuaternions: FluonGeneratorS1 < 2 || !IsInteger( FluonGeneratorS1 )" );
            }
        }


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            MdnPlay result = new MdnPlay( y );

            // Runs s1 - 1 times, and each pass squares the running result, so the exponent is
            // 2^(s1 - 1): s1 = 2 gives y^2, s1 = 3 gives y^4.
            for ( int i = 1; i < fc.FluonGeneratorS1; i++ )
            {
                result = result.HamiltonMul( result );
            }

            return result + m1;
        }
    }


    /// <summary>
    /// Multiplies y by a value made from its own components on axes 0 and 1; the radius of rr is
    /// left as built.
    /// </summary>
    public class Julia3DXYPlaneRotationRadiusMixed : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            // Built from y's own values on axes 0 and 1.
            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );


            return y.OptimizedMul( rr ) + m1;
        }
    }


    public class Julia3DXYPlaneRotationRadiusOriginal : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );
            // Radius fixed at 1, so the product mainly rotates y in the XY plane.
            rr.RadiusA = 1;


            return y.OptimizedMul( rr ) + m1;
        }
    }


    /// <summary>
    /// Radius of rr set equal to y's radius, so the product scales y by its radius as well as
    /// rotating it.
    /// </summary>
    public class Julia3DXYPlaneRotationRadiusSqr : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            Mdn m1 = fc.FluonGeneratorM1;

            Mdn rr = y.FromValuesOnAxes( new[] { 0, 1 } );
            rr.RadiusA = y.RadiusA;


            return y.OptimizedMul( rr ) + m1;
        }
    }


    /// <summary>
    /// y starts at x and m1 is the constant, the Julia form of the Mandelbrot class below.
    /// </summary>
    public class Julia : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        public override string Description => "(y ^ s1 + m1) ^ s2; y0 = x";


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            double s1 = fc.FluonGeneratorS1;
            double s2 = fc.FluonGeneratorS2;

            Mdn m1 = fc.FluonGeneratorM1;

            // Exact comparison with 1: any other s2, however close, takes the general path at the
            // bottom.
            if ( s2 == 1 )
            {
                if ( s1 == 2 && y.Dimensions == 3 )
                {
                    // Special case for s1 = 2 in three dimensions; it must give the same result as
                    // the general path below.
                    return y.OptimizedSqrAdd3D( m1 );
                }

                return y.OptimizedPowDnD1A( s1 ) + m1;
            }


            return ( y.OptimizedPowDnD1A( s1 ) + m1 ).OptimizedPowDnD1A( s2 );
        }
    }
}

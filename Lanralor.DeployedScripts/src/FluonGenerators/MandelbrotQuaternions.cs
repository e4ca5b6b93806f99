/*
 * Mandelbrot-style generator built on HamiltonMul: the codomain starts at M1, and each step
 * multiplies y by itself s1 - 1 times and adds x. Validate requires s1 to be an integer of at
 * least 2.
 */
using System;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Dependz.Contexts;
using Lanralor.Dependz.FluonGenerators;
using Got.Libraries;


namespace Lanralor.DeployedScripts.FluonGenerators
{
    public class MandelbrotQuaternions : IteratedFluonGeneratorWithSingleDomain<DummyScriptConfiguration, DummyCarryState>
    {
        /// <summary>
        /// All pixels start from the same M1, and only the x added on each step differs between
        /// them.
        /// </summary>
        protected override Mdn InitializeCodomain( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            return fc.FluonGeneratorM1;
        }


        public override void Validate( IFluonConfiguration fc )
        {
            base.Validate( fc );

            // The loop compares an int counter with S1, so S1 = 1.5 would run one pass and give
            // y^2, while S1 = 1 would run none and return y + x. Both cases are rejected here.
            if ( fc.FluonGeneratorS1 < 2 || !MathLib.IsInteger( fc.FluonGeneratorS1 ) )
            {
                throw new ArgumentException( "MandelbrotQuaternions: FluonGeneratorS1 < 2 || !IsInteger( FluonGeneratorS1 )" );
            }
        }


        protected override Mdn ProcessCodomainIteration( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y,
            ref DummyCarryState carryState )
        {
            MdnPlay result = new MdnPlay( y );

            // Each pass multiplies the running result by y, so the exponent is s1, for example 3
            // when s1 = 3.
            for ( int i = 1; i < fc.FluonGeneratorS1; i++ )
            {
                result = result.HamiltonMul( new MdnPlay( y ) );
            }

            return result + x;
        }
    }
}

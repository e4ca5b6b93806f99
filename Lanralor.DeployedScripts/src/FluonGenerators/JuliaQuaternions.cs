/*
 * Julia-style iterated generator that raises y to the integer power s1 by repeated HamiltonMul and
 * then adds the configured M1. Validate rejects any configuration where s1 is below 2 or is not an
 * integer.
 */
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
        public override void Validate( IFluonConfiguration fc )
        {
            base.Validate( fc );

            // The loop in ProcessCodomainIteration compares an int counter with S1, so S1 = 2.5
            // would run two passes and give y^3, and S1 = 1 would run none. Rejecting both cases
            // here keeps the exponent equal to S1.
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

            // Runs s1 - 1 times, and each pass multiplies the running result by y, so the exponent is
            // s1: s1 = 2 gives y^2, s1 = 3 gives y^3.
            for ( int i = 1; i < fc.FluonGeneratorS1; i++ )
            {
                result = result.HamiltonMul( new MdnPlay( y ) );
            }

            // m1 is added only once the whole product is formed, as the constant term of the step.
            return result + m1;
        }
    }
}

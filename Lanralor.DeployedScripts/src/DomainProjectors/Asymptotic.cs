/*
 * Projects a domain value x to xp / (m1 + xp), where xp is x raised to the configured S1 power and
 * m1 is the configured M1. Only fc is read, and the other contexts go unused.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries;


namespace Lanralor.DeployedScripts.DomainProjectors
{
    public class Asymptotic : DomainProjector<DummyScriptConfiguration>
    {
        public override string Description => "xp / (m1 + xp); xp = x ^ s1";


        public override Mdn Project( IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x )
        {
            double s1 = fc.DomainProjectorS1;
            Mdn m1 = fc.DomainProjectorM1;

            Mpf xp = x.PowDnD1A( s1 );

            return xp / ( m1 + xp );
        }
    }
}

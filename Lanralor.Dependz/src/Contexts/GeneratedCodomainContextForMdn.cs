using Got.Libraries;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz.Contexts
{
    /// <summary>
    /// The context of an iterated orbit: besides the reduced value it keeps the last codomain y,
    /// the one before it yp, and their escape values ev and evp.
    /// </summary>
    public class GeneratedCodomainContextForMdn : GeneratedCodomainContextForReducedMdn
    {
        public Mdn Codomain { get; }

        public Mdn PreviousCodomain { get; }

        public double EscapeValue { get; }

        public double PreviousEscapeValue { get; }

        public GeneratedCodomainContextForMdn( Mdn domain, ColorDeterminant reducedMdn, int realizedIterations, bool hasEscaped, Mdn y, Mdn yp, double ev, double evp )
            : base( domain, reducedMdn, realizedIterations, hasEscaped )
        {
            Codomain = y;
            PreviousCodomain = yp;
            EscapeValue = ev;
            PreviousEscapeValue = evp;
        }
    }
}

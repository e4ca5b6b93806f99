/*
 * Loads a fluon configuration from a file and derives one degree value from a loaded
 * configuration. LoadFluonConfiguration either returns a configuration or throws; GetMdnDegree
 * reads Degree() from five of the configuration's members and combines them through FindMax.
 */
using Lanralor.Dependz;
using Lanralor.Processing.Libraries;
using Got.Libraries;
using System;

namespace Lanralor.Processing
{
    public static class FluonConfigurationExtensions
    {
        public static FluonConfiguration LoadFluonConfiguration(string fluonConfigurationFile)
        {
            // The path is checked before any load is attempted, so Load is never called with an
            // empty path.
            if (TextUtil.IsEmpty(fluonConfigurationFile))
            {
                throw new ArgumentNullException(nameof(fluonConfigurationFile));
            }

            FluonConfiguration fluonConfiguration = FluonConfiguration.Load(fluonConfigurationFile);
            // Load reports failure by returning null here, and turning that into an exception that
            // names the file means this method never returns null.
            if (fluonConfiguration == null)
            {
                throw new InvalidOperationException("Failed to load the fluon configuration from file \"" + fluonConfigurationFile + "\".");
            }

            return fluonConfiguration;
        }

        public static int GetMdnDegree(this IFluonConfiguration fluonConfiguration)
        {
            int domainOriginDegree = fluonConfiguration.DomainOrigin.Degree();
            int domainProjectorM1Degree = fluonConfiguration.DomainProjectorM1.Degree();
            int domainProjectorM2Degree = fluonConfiguration.DomainProjectorM2.Degree();
            int fluonGeneratorM1Degree = fluonConfiguration.FluonGeneratorM1.Degree();
            int fluonGeneratorM2Degree = fluonConfiguration.FluonGeneratorM2.Degree();

            // Nested FindMax calls fold the two origin and projector values into the first call,
            // whose result is then compared with the two generator degrees, covering all five
            // values.
            return MathLib.FindMax(MathLib.FindMax(domainOriginDegree, domainProjectorM1Degree, domainProjectorM2Degree), fluonGeneratorM1Degree, fluonGeneratorM2Degree);
        }
    }
}

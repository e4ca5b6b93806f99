/*
 * Callback contract for receiving a changed IFluonConfiguration instance.
 */
namespace Lanralor.Processing.Interfaces
{
    using Lanralor.Dependz;

    public interface IFluonApplicationStateNotifications
    {
        void FluonConfigurationChanged(IFluonConfiguration fluonConfiguration);
    }
}

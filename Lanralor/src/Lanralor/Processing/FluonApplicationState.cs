using Lanralor.Processing.Interfaces;

namespace Lanralor.Processing
{
    /// <summary>
    /// The main window's state: the application settings, the active configuration, the last
    /// generated fluon and the progress reports. Replacing the configuration notifies the window.
    /// </summary>
    public class FluonApplicationState
    {
        private readonly IFluonApplicationStateNotifications Notifications;
        private FluonConfiguration _FluonConfiguration;

        public AppConfiguration AppConfiguration { get; }
        public ProcessingProgress ProcessingProgress { get; }
        public FluonResult? FluonResult { get; set; }

        public FluonConfiguration FluonConfiguration
        {
            get => _FluonConfiguration;
            set
            {
                _FluonConfiguration = value;
                Notifications.FluonConfigurationChanged(value);
            }
        }

        public FluonApplicationState(AppConfiguration appConfiguration, ProcessingProgress processingProgress, IFluonApplicationStateNotifications notifications)
        {
            AppConfiguration = appConfiguration;
            ProcessingProgress = processingProgress;
            Notifications = notifications;
        }
    }
}

using System.IO;
using System.Windows.Forms;

using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Backends
{
    /// <summary>
    /// Generates, one after the other, the fluons of the configuration files that match a file
    /// name filter such as "folder/*.flc". Each step loads the next file as the active
    /// configuration and starts its generation; the main window asks for the next step when a
    /// generation of the batch has completed.
    /// </summary>
    public class MultipleFluonGenerationBackend : IMultipleFluonGenerationBackend
    {
        private readonly Queue<string> FluonConfigurationFilePaths = new();
        private int FluonConfigurationFileCount;
        private RenderSizeMode RenderSizeMode;
        private bool LightNft;

        public IMainBackend? MainBackend { get; set; }

        /// <summary>
        /// A light NFT is created from each file when lightNft is set, otherwise an image of the
        /// given size. Without a matching file, a message says so and nothing is generated.
        /// </summary>
        public void GenerateMultipleFluons(RenderSizeMode renderSizeMode, string fileNameFilter, bool lightNft)
        {
            var folder = Path.GetDirectoryName(fileNameFilter);
            this.FluonConfigurationFilePaths.Clear();
            foreach (var filePath in Directory.GetFiles(string.IsNullOrEmpty(folder) ? "." : folder, Path.GetFileName(fileNameFilter)).OrderBy(x => x))
            {
                this.FluonConfigurationFilePaths.Enqueue(filePath);
            }

            this.FluonConfigurationFileCount = this.FluonConfigurationFilePaths.Count;
            this.RenderSizeMode = renderSizeMode;
            this.LightNft = lightNft;
            if (this.FluonConfigurationFileCount <= 0)
            {
                this.MainBackend!.MO!.ShowEphemeralMessage($"No fluon configuration file matches \"{fileNameFilter}\".", ToolTipIcon.Warning);
                return;
            }

            this.GenerateNextInMultipleFluon();
        }

        /// <summary>
        /// Does nothing once every file was taken. The picture is not cleared, so the last fluon
        /// stays shown while the next one is generated.
        /// </summary>
        public void GenerateNextInMultipleFluon()
        {
            if (this.FluonConfigurationFilePaths.Count <= 0)
            {
                return;
            }

            var fluonConfiguration = FluonConfigurationExtensions.LoadFluonConfiguration(this.FluonConfigurationFilePaths.Dequeue());
            this.MainBackend!.FAS!.FluonConfiguration = fluonConfiguration;
            this.MainBackend.MO!.GenerateFluon(fluonConfiguration, this.RenderSizeMode, false, this.LightNft, this.LightNft && fluonConfiguration.GenerateMosaics, false, false, false, false, this.LightNft, this.LightNft, false, null);
        }

        public string GetProgress()
        {
            return $"{this.FluonConfigurationFileCount - this.FluonConfigurationFilePaths.Count} / {this.FluonConfigurationFileCount}";
        }
    }
}

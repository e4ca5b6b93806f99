using Got.Libraries;

using System.Drawing;
using System.IO;

using Lanralor.Dependz;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Backends
{
    /// <summary>
    /// Backend of the main window: owns the engine of the last generation and turns the state of
    /// the active configuration and of the last fluon into reports, recolors and zooms.
    /// </summary>
    public class MainBackend : IMainBackend
    {
        private FluonEngine? _FluonEngine;

        public IMainOrchestrator MainOrchestrator { get; }
        public FluonApplicationState FluonApplicationState { get; }
        public IMultipleFluonGenerationBackend? MultipleFluonGeneration { get; set; }
        public IPaletteOrchestrator? PaletteOrchestrator { get; set; }

        public IMainOrchestrator MO => this.MainOrchestrator;
        public FluonApplicationState FAS => this.FluonApplicationState;
        public IMultipleFluonGenerationBackend? MFG => this.MultipleFluonGeneration;
        public IPaletteOrchestrator? PO => this.PaletteOrchestrator;
        public IPaletteBackend? PB => this.PaletteOrchestrator?.PaletteBackend;

        /// <summary>
        /// Replacing the engine disposes the previous one, unless it is still running its worker.
        /// </summary>
        public FluonEngine? FluonEngine
        {
            get => this._FluonEngine;
            set
            {
                if (this._FluonEngine != null && !this._FluonEngine.FluonEngineIsBusy)
                {
                    this._FluonEngine.Dispose();
                }
                this._FluonEngine = value;
            }
        }

        public bool FluonEngineCancellationPending => this.FluonEngine?.FluonEngineCancellationPending == true;
        public bool FluonEngineIsBusy => this.FluonEngine?.FluonEngineIsBusy == true;

        public MainBackend(IMainOrchestrator mainOrchestrator, FluonApplicationState fluonApplicationState)
        {
            this.MainOrchestrator = mainOrchestrator;
            this.FluonApplicationState = fluonApplicationState;
        }

        /// <summary>
        /// The engine waits for its worker to end, which never happens when none is running, nor
        /// a second time for the same worker, so only a busy engine not asked yet is asked to stop.
        /// </summary>
        public void StopFluonGeneration()
        {
            if (this.FluonEngineIsBusy && !this.FluonEngineCancellationPending)
            {
                this.FluonEngine!.StopFluonGeneration();
            }
        }

        /// <summary>
        /// Recolors the frame of the last fluon with the given configuration, without generating it
        /// again.
        /// </summary>
        public void RecolorFluon(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize, Point? pointToDebug = null)
        {
            if (this.FluonEngine == null || this.FluonEngineIsBusy || this.FAS.FluonResult?.FluonFrame == null)
            {
                return;
            }

            var fluonContext = FluonContextManager.GetContext(fluonConfiguration, true, useFullPaletteSize);
            var fluonImage = this.FluonEngine.RecolorFluon(fluonContext, fluonConfiguration, this.FAS.FluonResult.FluonFrame, pointToDebug);
            var paletteImage = FluonEngine.RecolorPalette(fluonContext.ActivePalette, this.PO!.PaletteImageWidth, this.PO.PaletteImageHeight);
            this.MO.ReplacePictures(fluonImage, paletteImage);
        }

        /// <summary>
        /// Moves the domain origin to the point under the given pixel and scales the stratum, then
        /// generates again. Forced sizes, when positive, replace the scaled ones; an explicit
        /// stratum height is scaled with the width, otherwise the height keeps following the aspect
        /// ratio.
        /// </summary>
        public void ZoomStratum(int centerColumn, int centerRow, bool zoomIn, double zoomScale, double forceStratumWidth, double forceStratumHeight, RenderSizeMode? nonNftRenderSizeMode = null)
        {
            if (this.FluonEngine == null || this.FluonEngineIsBusy || this.FAS.FluonResult?.FluonFrame == null)
            {
                return;
            }

            var fluonConfiguration = this.FAS.FluonConfiguration;
            FluonEngine.CreatePixelContextFromPixelLocationWithoutAnimation(this.FluonEngine.FluonContext, fluonConfiguration, this.FAS.FluonResult.FluonFrame, centerColumn, centerRow, out var domain);
            if (domain == null)
            {
                return;
            }

            var scale = zoomIn ? 1.0 / zoomScale : zoomScale;
            fluonConfiguration.DomainOrigin = domain;
            fluonConfiguration.StratumWidth = forceStratumWidth > 0.0 ? forceStratumWidth : fluonConfiguration.StratumWidth * scale;
            if (fluonConfiguration.StratumHeight > 0.0)
            {
                fluonConfiguration.StratumHeight = forceStratumHeight > 0.0 ? forceStratumHeight : fluonConfiguration.StratumHeight * scale;
            }
            fluonConfiguration.IsModified = true;
            this.ReportFluonConfigurationNameAndChangedStatus();
            this.ReportFluonConfigurationInfo();

            this.MO.GenerateFluon(fluonConfiguration, nonNftRenderSizeMode, false, false, false, false, false, false, false, false, false, false, null);
        }

        public string? GetFluonConfigurationInfo()
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            if (fluonConfiguration == null)
            {
                return null;
            }

            var info = $"Fluon generator: {fluonConfiguration.FluonGeneratorName}\n" +
                       $"Palette: {fluonConfiguration.PaletteName}{(fluonConfiguration.UseManualPalette ? " (manual)" : "")}\n" +
                       $"Dimensions: {fluonConfiguration.Dimensions}\n" +
                       $"Domain origin: {string.Join(", ", fluonConfiguration.DomainOrigin.Cartesians.Select(x => x.ToString("G10")))}\n" +
                       $"Stratum: {fluonConfiguration.StratumWidth} x {fluonConfiguration.StratumHeight}\n" +
                       $"Maximum iterations: {fluonConfiguration.MaximumIterations}";
            var fluonResult = this.FAS.FluonResult;
            if (fluonResult != null)
            {
                info += $"\nRender size: {fluonResult.RenderWidth} x {fluonResult.RenderHeight}";
            }

            return info;
        }

        /// <summary>
        /// The steps are the iterations realized for the pixel, and their progress is their
        /// fraction of the maximum iterations. Outside the last fluon the info is empty.
        /// </summary>
        public (string Info, int TotalSteps, double TotalStepsProgress) GetFluonMouseInfo(int column, int row)
        {
            var fluonFrame = this.FAS.FluonResult?.FluonFrame;
            if (this.FluonEngine == null || fluonFrame?.ReducedMdns == null || column < 0 || row < 0 || column >= fluonFrame.RenderWidth || row >= fluonFrame.RenderHeight)
            {
                return ("", 0, 0.0);
            }

            var fluonConfiguration = this.FAS.FluonConfiguration;
            var reducedMdnPixelStore = fluonFrame.ReducedMdns[row, column];
            FluonEngine.CreatePixelContextFromPixelLocationWithoutAnimation(this.FluonEngine.FluonContext, fluonConfiguration, fluonFrame, column, row, out var domain);
            var info = $"Pixel: {column}, {row}\n" +
                       $"Domain: {(domain == null ? "" : string.Join(", ", domain.Cartesians.Select(x => x.ToString("G10"))))}\n" +
                       $"Iterations: {reducedMdnPixelStore.RealizedIterations} / {fluonConfiguration.MaximumIterations}\n" +
                       $"Escaped: {reducedMdnPixelStore.HasEscaped}\n" +
                       $"Has error: {reducedMdnPixelStore.GetHasError()}\n" +
                       $"Reduced MDN: {reducedMdnPixelStore.ReducedMdn.Main:E}";
            if (fluonFrame.ReducedScalars != null && fluonFrame.ReducedColors != null)
            {
                info += $"\nReduced scalar: {fluonFrame.ReducedScalars[row, column].ReducedScalar.Main:E}\n" +
                        $"Reduced color: {fluonFrame.ReducedColors[row, column].ReducedColor.Main:0.####} ({fluonFrame.ReducedColors[row, column].AppliedColorReducer})";
            }
            if (fluonFrame.ExtractedColors != null)
            {
                var extractedColor = fluonFrame.ExtractedColors[row, column].ExtractedColor;
                info += $"\nColor: R{extractedColor.Color.R8Bits} G{extractedColor.Color.G8Bits} B{extractedColor.Color.B8Bits}\n" +
                        $"Palette scalar: {extractedColor.Scalar:0.####}";
            }

            return (info, reducedMdnPixelStore.RealizedIterations, (double)reducedMdnPixelStore.RealizedIterations / fluonConfiguration.MaximumIterations);
        }

        /// <summary>
        /// Reports the pixel's info and marks its palette position on the palette picture; outside
        /// the fluon both are cleared.
        /// </summary>
        public void UpdateFluonMouseInfo(int column, int row)
        {
            var (info, _, _) = this.GetFluonMouseInfo(column, row);
            this.FAS.ProcessingProgress.ReportMouseInfo(info);

            var extractedColors = this.FAS.FluonResult?.FluonFrame?.ExtractedColors;
            if (TextUtil.IsEmpty(info))
            {
                this.PB?.DrawGradientMarks(false);
            }
            else if (extractedColors != null && this.PO?.HasPaletteImage == true)
            {
                this.PO.UpdateFluonMouseInfo(-1, extractedColors[row, column].ExtractedColor.Scalar);
            }
        }

        public void ReportFluonConfigurationInfo()
        {
            this.FAS.ProcessingProgress.ReportFluonConfigurationInfo(this.GetFluonConfigurationInfo());
        }

        /// <summary>
        /// A configuration not saved yet is named "(new)"; a star marks unsaved changes.
        /// </summary>
        public void ReportFluonConfigurationNameAndChangedStatus()
        {
            var fluonConfiguration = this.FAS.FluonConfiguration;
            var name = TextUtil.HasText(fluonConfiguration.FileName) ? Path.GetFileName(fluonConfiguration.FileName) : "(new)";
            this.FAS.ProcessingProgress.ReportFluonConfigurationNameAndChangedStatus(name + (fluonConfiguration.IsModified ? " *" : ""));
        }
    }
}

/*
 * Displays and drives fluon generation for the active configuration. The constructor builds the
 * shared application state and the main backend, palette orchestrator, batch backend and stratum
 * cropping backend, links them to each other and to this form, then installs a loaded or new
 * configuration and starts the progress timer. The Generate button maps the selected mode to
 * GenerateFluon, which puts a new FluonEngine on the main backend and starts it. The engine
 * reports back through FluonGenerationCompleted, which shows the image and palette and, during a
 * batch, starts the next file. The timer pulls stored progress texts into the labels and enables
 * the buttons.
 */
using Got.Libraries;
using Got.Libraries.Instrumentation;

using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Lanralor.Backends;
using Lanralor.Dependz;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor
{
    /// <summary>
    /// The main window: generates the fluon of the active configuration in the selected mode and
    /// shows it with its palette and the progress reports.
    /// </summary>
    public partial class MainForm : Form, IMainOrchestrator, IFluonApplicationStateNotifications
    {
        private readonly StratumCroppingBackend StratumCroppingBackend;
        /// <summary>
        /// The size of the last generation, used again when a zoom gives none.
        /// </summary>
        private RenderSizeMode LastRenderSizeMode = RenderSizeMode.Small;
        /// <summary>
        /// The last clicked pixel; the debug and zoom-out modes work on it.
        /// </summary>
        private Point? LastMousePoint;
        /// <summary>
        /// True only while a batch has a generation under way. Failure, cancel, Stop and any newly
        /// chosen mode clear it, and after each completed file it is set again only if the next
        /// file's generation actually started.
        /// </summary>
        private bool MultipleFluonGenerationIsRunning;

        public FluonApplicationState FluonApplicationState { get; }
        public IMainBackend MainBackend { get; }
        public IPaletteOrchestrator PaletteOrchestrator { get; }
        /// <summary>
        /// The palette orchestrator creates its backend in its own constructor, so the
        /// null-forgiving operator holds once this form's constructor has built the orchestrator.
        /// </summary>
        public IPaletteBackend PaletteBackend => this.PaletteOrchestrator.PaletteBackend!;

        /// <summary>
        /// Short aliases for the state, main backend and palette orchestrator, used across the
        /// form's partial files.
        /// </summary>
        public FluonApplicationState FAS => this.FluonApplicationState;
        public IMainBackend MB => this.MainBackend;
        public IPaletteOrchestrator PO => this.PaletteOrchestrator;

        /// <summary>
        /// Busy state comes from the engine held by the main backend; the Generate button handler
        /// and the progress timer both read it.
        /// </summary>
        public bool FluonEngineIsBusy => this.MB.FluonEngineIsBusy;
        public bool FluonEngineCancellationPending => this.MB.FluonEngineCancellationPending;

        /// <summary>
        /// Opens the given fluon configuration file, or starts with a new configuration filled
        /// from the application settings.
        /// </summary>
        public MainForm(AppConfiguration appConfiguration, string? fluonConfigurationFilePath)
        {
            // Controls come first because the palette orchestrator and the stratum cropping
            // backend below are handed the picture boxes that InitializeComponent creates.
            InitializeComponent();
            this.InitializeMenu();

            // The form is passed twice: inside ProcessingProgress as the receiver of reports, and
            // directly as the IFluonApplicationStateNotifications it implements.
            this.FluonApplicationState = new FluonApplicationState(appConfiguration, new ProcessingProgress(this), this);
            // The main backend and the palette orchestrator refer to each other, so the backend is
            // built first and receives the orchestrator and the batch backend afterwards through
            // properties.
            var mainBackend = new MainBackend(this, this.FAS);
            this.MainBackend = mainBackend;
            this.PaletteOrchestrator = new PaletteOrchestrator(this, this.FAS, this.PalettePictureBox);
            mainBackend.PaletteOrchestrator = this.PaletteOrchestrator;
            mainBackend.MultipleFluonGeneration = new MultipleFluonGenerationBackend { MainBackend = mainBackend };
            this.StratumCroppingBackend = new StratumCroppingBackend(this, mainBackend, this.FAS, this.FluonPictureBox);
            this.InitializePaletteEditor();

            // The combo box shows each item's Description, and its SelectedValue is the item's
            // Mode, which GenerateButton_Click casts to FluonGenerationMode.
            this.ModeComboBox.DisplayMember = nameof(FluonGenerationModeToDisplay.Description);
            this.ModeComboBox.ValueMember = nameof(FluonGenerationModeToDisplay.Mode);
            this.ModeComboBox.DataSource = FluonGenerationModeToDisplay.GetBindingSource();

            FluonConfiguration? fluonConfiguration = null;
            if (TextUtil.HasText(fluonConfigurationFilePath))
            {
                // A file that fails to load is shown as an error, and the form still opens with a
                // new configuration.
                try
                {
                    fluonConfiguration = FluonConfigurationExtensions.LoadFluonConfiguration(fluonConfigurationFilePath!);
                }
                catch (Exception exc)
                {
                    ExceptionManager.Show(null, exc);
                }
            }
            // A new configuration, filled with the settings' project, author, key prefix and
            // license, is used when no path was given or loading failed.
            this.FAS.FluonConfiguration = fluonConfiguration ?? FluonConfiguration.GetNewFilledToCapacity(appConfiguration.Project, appConfiguration.Author, appConfiguration.NftDecryptionKeyPrefix, appConfiguration.License);
            // The timer runs for the form's whole life; its interval is the engine's progress
            // reporting period.
            this.ProgressTimer.Start();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The layout field is passed by ref, so loading may replace it in the settings;
            // OnFormClosing later saves that same object.
            FormLayoutSettings.Load(this, ref this.FAS.AppConfiguration.MainFormLayout);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // base.OnFormClosing raises FormClosing, whose menu handler asks about unsaved changes
            // and may cancel; in that case nothing is stopped or saved.
            base.OnFormClosing(e);
            if (e.Cancel)
            {
                return;
            }
            // The running generation is stopped before the layout and the settings are written.
            this.MB.StopFluonGeneration();
            this.FAS.AppConfiguration.MainFormLayout!.Save();
            this.FAS.AppConfiguration.Save(null);
        }

        #region Generation

        /// <summary>
        /// Replaces the main backend's engine with a new one for a single generation and starts it;
        /// the flags pick the extra outputs. A null configuration means the active one. Callers
        /// either check that the engine is idle (GenerateButton_Click) or stop it first
        /// (GenerateFluonAgain).
        /// </summary>
        public void GenerateFluon(IFluonConfiguration? fluonConfiguration, RenderSizeMode? nonNftRenderSizeMode, bool lossyNonNftMasterImage, bool generateCoverAndGalleryAndThumbnail, bool generateMosaics, bool generateAnimation, bool reduceAnimationFrames, bool packAnimations, bool packXQAnimation, bool createNft, bool lightNft, bool clearPicture, Point? pointToDebug)
        {
            fluonConfiguration ??= this.FAS.FluonConfiguration;
            // A null size mode keeps the last one: e.g. after a Medium image, GenerateNft passes
            // null, and Medium goes on to GetRenderWidth.
            this.LastRenderSizeMode = nonNftRenderSizeMode ?? this.LastRenderSizeMode;
            if (clearPicture)
            {
                this.ClearPictures();
            }

            var appConfiguration = this.FAS.AppConfiguration;
            var fluonContext = FluonContextManager.GetContext(fluonConfiguration, true, true);
            // The width is chosen by the settings from the animation and NFT flags, the size mode
            // and the configuration's own override for medium and large renders.
            var renderWidth = appConfiguration.GetRenderWidth(generateAnimation, createNft, lightNft, this.LastRenderSizeMode, fluonConfiguration.MediumAndLargeRenderWidthOverrideInt);
            // The engine gets widths, tool paths and folders from the settings, text templates
            // embedded in this assembly, the shared progress sink and a fresh log; it gets the
            // file name only when the configuration is a ConfigurationFile, else null.
            this.MB.FluonEngine = new FluonEngine(this,
                                                  fluonContext,
                                                  renderWidth,
                                                  appConfiguration.SecondaryImageWidthInts,
                                                  appConfiguration.NoColorProfileImageWidthInts,
                                                  appConfiguration.ImageCoverWidthInt,
                                                  appConfiguration.ImageGalleryWidthInt,
                                                  appConfiguration.ImageThumbnailWidthInt,
                                                  appConfiguration.SecondaryMosaicsWidthInt,
                                                  appConfiguration.PrintImageWidthInts,
                                                  generateCoverAndGalleryAndThumbnail,
                                                  generateMosaics,
                                                  generateAnimation,
                                                  reduceAnimationFrames,
                                                  packAnimations,
                                                  packXQAnimation,
                                                  appConfiguration.SignatureWriter,
                                                  (fluonConfiguration as ConfigurationFile)?.FileName,
                                                  appConfiguration.GenartAutoSaveFolder,
                                                  appConfiguration.ConvertColorspaceSourceProfileFilePath,
                                                  appConfiguration.ConvertColorspaceTargetProfileFilePath,
                                                  lossyNonNftMasterImage,
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.ImagePackerBatchTemplate.bat"),
                                                  appConfiguration.AnimationPackerFilePath,
                                                  appConfiguration.AnimationSignatureFontFilePath,
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.AnimationPackerBatchTemplate.bat"),
                                                  createNft,
                                                  lightNft,
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.ImageNftDescriptorTemplate.txt"),
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.AnimationNftDescriptorTemplate.txt"),
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.ImageGalleryHtmlBlockTemplate.htm"),
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.AnimationGalleryHtmlBlockTemplate.htm"),
                                                  appConfiguration.NftExtraPrivateContentFilePaths,
                                                  appConfiguration.NftPackerFilePath,
                                                  ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.NftPackerBatchTemplate.bat"),
                                                  this.FAS.ProcessingProgress,
                                                  new FluonGenerationLog(),
                                                  pointToDebug);
            // The outcome reaches this form through FluonGenerationCompleted.
            this.MB.FluonEngine.StartFluonGeneration();
        }

        /// <summary>
        /// Called by the engine when its worker ends: with an exception on failure, with neither
        /// result nor exception when canceled.
        /// </summary>
        public void FluonGenerationCompleted(FluonResult fluonResult, Exception exception)
        {
            // The call can come from the engine's worker thread, so it is posted to the UI thread;
            // BeginInvoke does not make the worker wait.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => this.FluonGenerationCompleted(fluonResult, exception)));
                return;
            }

            // Failure and cancel both end a batch and leave the shown pictures as they were.
            if (exception != null)
            {
                this.MultipleFluonGenerationIsRunning = false;
                ExceptionManager.Show(null, exception);
                return;
            }
            if (fluonResult == null)
            {
                this.MultipleFluonGenerationIsRunning = false;
                return;
            }

            // The result is stored before the pictures change, so later recolors and auto-updates
            // refer to it.
            this.FAS.FluonResult = fluonResult;
            // The palette image is made at the palette picture's current client size, so it fills
            // the picture column for column.
            this.ReplacePictures(fluonResult.ImageToDisplay, FluonEngine.RecolorPalette(fluonResult.Palette, this.PO.PaletteImageWidth, this.PO.PaletteImageHeight));
            this.FAS.FluonConfiguration.Validate();
            this.MB.ReportFluonConfigurationInfo();
            if (this.MultipleFluonGenerationIsRunning)
            {
                // The batch goes on only while the next file is being generated; a file that
                // fails to load ends it.
                this.MultipleFluonGenerationIsRunning = false;
                // A file that fails to load is shown, and the batch flag stays false, so no
                // further file runs.
                try
                {
                    this.MB.MFG!.GenerateNextInMultipleFluon();
                }
                catch (Exception exc)
                {
                    ExceptionManager.Show(null, exc);
                    return;
                }
                // The batch counts as running only if the engine is busy again, that is, the next
                // file's generation has started.
                this.MultipleFluonGenerationIsRunning = this.FluonEngineIsBusy;
                if (this.MultipleFluonGenerationIsRunning)
                {
                    this.ShowEphemeralMessage("Multiple fluon generation: " + this.MB.MFG.GetProgress(), ToolTipIcon.Info);
                }
            }
        }

        /// <summary>
        /// The configuration editor calls this with its edited copy, so the shown fluon can follow
        /// edits that are not yet accepted.
        /// </summary>
        public void RecolorFluon(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize, Point? pointToDebug = null)
        {
            this.MB.RecolorFluon(fluonConfiguration, useFullPaletteSize, pointToDebug);
        }

        /// <summary>
        /// The point is split into its coordinates; the backend receives two further values of 0.0.
        /// The modes call this with zoomIn false around the last clicked pixel.
        /// </summary>
        public void ZoomStratum(Point pointToCenter, bool zoomIn, double zoomScale, RenderSizeMode? nonNftRenderSizeMode)
        {
            this.MB.ZoomStratum(pointToCenter.X, pointToCenter.Y, zoomIn, zoomScale, 0.0, 0.0, nonNftRenderSizeMode);
        }

        /// <summary>
        /// Image generation: mosaics follow the same flag as cover and gallery, animation and NFT
        /// are off, and the pictures are cleared first.
        /// </summary>
        private void GenerateImage(RenderSizeMode renderSizeMode, bool lossy, bool coverAndGalleryAndMosaics, Point? pointToDebug)
        {
            this.GenerateFluon(null, renderSizeMode, lossy, coverAndGalleryAndMosaics, coverAndGalleryAndMosaics, false, false, false, false, false, false, true, pointToDebug);
        }

        /// <summary>
        /// Animation: cover and gallery as asked, no mosaics, no XQ packing and no NFT, and the
        /// pictures are cleared first.
        /// </summary>
        private void GenerateAnimation(RenderSizeMode renderSizeMode, bool coverAndGallery, bool reduceAnimationFrames, bool packAnimations)
        {
            this.GenerateFluon(null, renderSizeMode, false, coverAndGallery, false, true, reduceAnimationFrames, packAnimations, false, false, false, true, null);
        }

        /// <summary>
        /// NFT passes no size mode, so the last one is kept. Cover and gallery are always made, and
        /// animation packing is always on. Mosaics are made only for an image NFT whose
        /// configuration asks for them, and XQ packing only when asked.
        /// </summary>
        private void GenerateNft(bool animation, bool lightNft, bool packXQAnimation)
        {
            this.GenerateFluon(null, null, false, true, !animation && this.FAS.FluonConfiguration.GenerateMosaics, animation, false, true, packXQAnimation, true, lightNft, true, null);
        }

        /// <summary>
        /// The batch takes the configuration files in the folder of the active configuration.
        /// </summary>
        private void GenerateMultipleFluons(RenderSizeMode renderSizeMode, bool lightNft)
        {
            // A configuration that was never saved has no folder to search, so the batch is
            // refused with a warning.
            var fileName = this.FAS.FluonConfiguration.FileName;
            if (TextUtil.IsEmpty(fileName))
            {
                this.ShowEphemeralMessage("Open a fluon configuration first: the configurations in its folder are generated.", ToolTipIcon.Warning);
                return;
            }

            // The search combines the active file's folder with FluonConfiguration.SearchPattern.
            this.MB.MFG!.GenerateMultipleFluons(renderSizeMode, Path.Combine(Path.GetDirectoryName(fileName), FluonConfiguration.SearchPattern), lightNft);
            // Set only if the backend actually started a generation; otherwise nothing is running
            // to continue.
            this.MultipleFluonGenerationIsRunning = this.FluonEngineIsBusy;
        }

        private void GenerateFluonInMode(FluonGenerationMode mode)
        {
            var appConfiguration = this.FAS.AppConfiguration;
            // Without a click the centre of the last result is used, e.g. 960,540 for a 1920 by
            // 1080 render; with no result at all it is 0,0.
            var point = this.LastMousePoint ?? new Point((this.FAS.FluonResult?.RenderWidth ?? 0) / 2, (this.FAS.FluonResult?.RenderHeight ?? 0) / 2);
            // A manually chosen mode ends any batch, so the completion of this run does not start
            // another file.
            this.MultipleFluonGenerationIsRunning = false;
            switch (mode)
            {
                case FluonGenerationMode.SmallImage: this.GenerateImage(RenderSizeMode.Small, false, false, null); break;
                case FluonGenerationMode.MediumImage: this.GenerateImage(RenderSizeMode.Medium, false, false, null); break;
                case FluonGenerationMode.LargeImage: this.GenerateImage(RenderSizeMode.Large, false, false, null); break;
                case FluonGenerationMode.LargeImage_CoverAndGalleryAndMosaics: this.GenerateImage(RenderSizeMode.Large, false, true, null); break;
                case FluonGenerationMode.MultipleSmallImages: this.GenerateMultipleFluons(RenderSizeMode.Small, false); break;
                case FluonGenerationMode.MultipleMediumImages: this.GenerateMultipleFluons(RenderSizeMode.Medium, false); break;
                case FluonGenerationMode.MultipleLargeImages: this.GenerateMultipleFluons(RenderSizeMode.Large, false); break;
                case FluonGenerationMode.MultipleLightImageNft: this.GenerateMultipleFluons(RenderSizeMode.Large, true); break;
                case FluonGenerationMode.LossyMediumImage: this.GenerateImage(RenderSizeMode.Medium, true, false, null); break;
                case FluonGenerationMode.SmallImage_DebugMousePoint: this.GenerateImage(RenderSizeMode.Small, false, false, point); break;
                case FluonGenerationMode.MediumImage_DebugMousePoint: this.GenerateImage(RenderSizeMode.Medium, false, false, point); break;
                case FluonGenerationMode.SmallImage_SmallZoomOut: this.ZoomStratum(point, false, appConfiguration.SmallZoom, RenderSizeMode.Small); break;
                case FluonGenerationMode.SmallImage_LargeZoomOut: this.ZoomStratum(point, false, appConfiguration.LargeZoom, RenderSizeMode.Small); break;
                case FluonGenerationMode.MediumImage_SmallZoomOut: this.ZoomStratum(point, false, appConfiguration.SmallZoom, RenderSizeMode.Medium); break;
                case FluonGenerationMode.MediumImage_LargeZoomOut: this.ZoomStratum(point, false, appConfiguration.LargeZoom, RenderSizeMode.Medium); break;
                case FluonGenerationMode.SmallAnimation: this.GenerateAnimation(RenderSizeMode.Small, false, false, true); break;
                case FluonGenerationMode.MediumAnimation: this.GenerateAnimation(RenderSizeMode.Medium, false, false, true); break;
                case FluonGenerationMode.LargeAnimation_CoverAndGallery: this.GenerateAnimation(RenderSizeMode.Large, true, false, true); break;
                case FluonGenerationMode.SmallAnimation_NoVideoPacking: this.GenerateAnimation(RenderSizeMode.Small, false, false, false); break;
                case FluonGenerationMode.MediumAnimation_NoVideoPacking: this.GenerateAnimation(RenderSizeMode.Medium, false, false, false); break;
                case FluonGenerationMode.SmallAnimation_ReducedNumberOfFrames: this.GenerateAnimation(RenderSizeMode.Small, false, true, true); break;
                case FluonGenerationMode.MediumAnimation_ReducedNumberOfFrames: this.GenerateAnimation(RenderSizeMode.Medium, false, true, true); break;
                case FluonGenerationMode.LightImageNft: this.GenerateNft(false, true, false); break;
                case FluonGenerationMode.LightAnimationNft: this.GenerateNft(true, true, false); break;
                case FluonGenerationMode.ImageNft: this.GenerateNft(false, false, false); break;
                case FluonGenerationMode.AnimationNft: this.GenerateNft(true, false, true); break;
                case FluonGenerationMode.AnimationNft_NoXQAnimation: this.GenerateNft(true, false, false); break;
                // A mode without a case here throws when Generate is clicked.
                default: throw new InvalidOperationException($"Unhandled fluon generation mode \"{mode}\".");
            }
        }

        private void GenerateButton_Click(object? sender, EventArgs e)
        {
            // A click while the engine is busy does nothing; the timer also disables the button
            // during that time.
            if (!this.FluonEngineIsBusy)
            {
                this.GenerateFluonInMode((FluonGenerationMode)this.ModeComboBox.SelectedValue);
            }
        }

        private void StopButton_Click(object? sender, EventArgs e)
        {
            // The flag is cleared before stopping, so a run that completes with a result before
            // the stop takes effect does not start the next batch file.
            this.MultipleFluonGenerationIsRunning = false;
            this.MB.StopFluonGeneration();
        }

        #endregion

        #region Pictures and reports

        /// <summary>
        /// Empties both pictures and shrinks the fluon picture to an empty size.
        /// </summary>
        public void ClearPictures()
        {
            this.ReplacePictures(null, null);
        }

        public void ReplacePictures(Image? fluonImage, Image? paletteImage)
        {
            // The picture shows a 32-bit copy, which it owns: Mono paints no 24-bit background
            // image.
            var shownImage = this.FluonPictureBox.BackgroundImage;
            this.FluonPictureBox.BackgroundImage = fluonImage == null ? null : new Bitmap(fluonImage);
            // Sizing the box to the image also sets the scrollable extent of the auto-scrolling
            // panel.
            this.FluonPictureBox.Size = fluonImage?.Size ?? Size.Empty;
            // The old copy is disposed only after the new one is assigned, so the box never holds
            // a disposed image.
            shownImage?.Dispose();
            // The palette copy is replaced first so the marks are drawn onto the new copy, with
            // the selected mark emphasized.
            this.PO.ReplacePaletteImage(paletteImage);
            this.PaletteBackend.DrawGradientMarks(false, this.PaletteBackend.SelectedMarkIndex);
        }

        public void ShowEphemeralMessage(string message, ToolTipIcon type)
        {
            TooltipUtil.Show(null, message, type, 5);
        }

        public void HideEphemeralMessage()
        {
            TooltipUtil.Hide();
        }

        /// <summary>
        /// When the active configuration changes, this refreshes the title, the info label, the
        /// palette marks and the palette editor state.
        /// </summary>
        public void FluonConfigurationChanged(IFluonConfiguration fluonConfiguration)
        {
            this.MB.ReportFluonConfigurationNameAndChangedStatus();
            this.MB.ReportFluonConfigurationInfo();
            this.PO.FluonConfigurationChanged(fluonConfiguration);
            this.ShowPaletteEditorState(true);
        }

        public void ReportFluonConfigurationNameAndChangedStatus()
        {
            this.MB.ReportFluonConfigurationNameAndChangedStatus();
        }

        /// <summary>
        /// The window title and the top label both show the configuration file name from the
        /// report.
        /// </summary>
        public void ReportFluonConfigurationNameAndChangedStatus(ProcessingProgress processingProgress)
        {
            this.ConfigurationNameLabel.Text = processingProgress.FluonConfigurationFileName;
            this.Text = "Lanralor - " + processingProgress.FluonConfigurationFileName;
        }

        public void ReportFluonConfigurationInfo(ProcessingProgress processingProgress)
        {
            this.ConfigurationInfoLabel.Text = processingProgress.FluonConfigurationInfo;
        }

        public void ReportMouseInfo(ProcessingProgress processingProgress)
        {
            this.MouseInfoLabel.Text = processingProgress.MouseInfoProgress;
        }

        /// <summary>
        /// Shows the reports stored since the last tick; a null extraction leaves the text as it
        /// is.
        /// </summary>
        private void ProgressTimer_Tick(object? sender, EventArgs e)
        {
            // A WinForms timer ticks on the UI thread, so the labels can be set here without
            // invoking.
            var processingProgress = this.FAS.ProcessingProgress;
            var generationProgress = processingProgress.ExtractGenerationProgress();
            if (generationProgress != null)
            {
                this.GenerationProgressLabel.Text = generationProgress;
            }
            var recoloringProgress = processingProgress.ExtractRecoloringProgress();
            if (recoloringProgress != null)
            {
                this.RecoloringProgressLabel.Text = recoloringProgress;
            }
            var stepDetailProgress = processingProgress.ExtractStepDetailProgress();
            if (stepDetailProgress != null)
            {
                this.StepDetailProgressLabel.Text = stepDetailProgress;
            }

            // The buttons follow the engine once per tick, not at the moment a generation starts
            // or ends.
            this.GenerateButton.Enabled = !this.FluonEngineIsBusy;
            this.StopButton.Enabled = this.FluonEngineIsBusy;
        }

        private void FluonPictureBox_MouseMove(object? sender, MouseEventArgs e)
        {
            // Every move over the fluon picture is passed to the backend as a pixel position for
            // the mouse info.
            this.MB.UpdateFluonMouseInfo(e.X, e.Y);
        }

        private void FluonPictureBox_MouseLeave(object? sender, EventArgs e)
        {
            // -1,-1 tells the backend that the mouse has left the picture.
            this.MB.UpdateFluonMouseInfo(-1, -1);
        }

        private void FluonPictureBox_MouseClick(object? sender, MouseEventArgs e)
        {
            // Only the latest click is kept, and new pictures do not reset it, so the debug and
            // zoom modes go on using it.
            this.LastMousePoint = e.Location;
        }

        #endregion
    }
}

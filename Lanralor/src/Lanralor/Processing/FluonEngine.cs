/*
 * Renders a generated image, or a sequence of animation frames, on a BackgroundWorker and writes
 * the results to disk. Each pixel's column and row become a stratum point, then a domain value:
 * animation drivers may move it, and the domain origin is added. The context's generator computes
 * each pixel in parallel rows. RecolorFluon then turns the stored results into colors in four
 * parallel passes, feeding a 48-bit save buffer and an optional 24-bit display bitmap. The saved
 * image may be converted between ICC profiles, then packing batches and, when enabled, NFT
 * descriptors and gallery blocks are produced. Per-frame statistics live in instance fields that
 * GeneratePixel updates under a lock, and cancellation is read from FluonEngineThread in every
 * pass.
 */
using ColorManagement.ColorModels;
using Lanralor.AdvancedImageProcessing;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Contexts;
using Lanralor.Processing.ImageProcessing;
using Lanralor.Processing.Interfaces;
using Lanralor.Processing.Libraries;
using Lanralor.Processing.NftTools;
using Got.Libraries;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Lanralor.Processing
{
    /// <summary>
    /// Owns the worker and the reset event and releases both in Disposing. One instance renders
    /// with the context and settings given to its constructor; StartFluonGeneration creates a new
    /// worker for each run.
    /// </summary>
    public class FluonEngine : DisposableObject
    {
        /// <summary>
        /// Supplies the generator, domain projector, scalar reducer, color extractor, active
        /// palette and animation drivers used for every pixel. Its FluonConfigurationAtStart seeds
        /// the run and the genart name.
        /// </summary>
        public readonly IFluonContext FluonContext;
        /// <summary>
        /// Notified from RunWorkerCompleted with either the final result or the exception raised
        /// while generating.
        /// </summary>
        private readonly IFluonEngineHost FluonEngineHost;
        private readonly ProcessingProgress ProcessingProgress;
        /// <summary>
        /// Pixel width of every rendered frame; the pixel height is derived from it through
        /// GetRenderHeightWithAspectRatio.
        /// </summary>
        private readonly int RenderWidth;
        /// <summary>
        /// Chooses the animation branch of GenerateFluon and SaveImages and changes which folders
        /// and templates ValidateFilePaths requires.
        /// </summary>
        private readonly bool DoGenerateAnimation;
        /// <summary>
        /// Passed to every GetFrameCount call, so the per-frame driver calls and the per-pixel
        /// domain calls agree on the segment's frame count.
        /// </summary>
        private readonly bool ReduceAnimationFrames;
        private readonly bool PackAnimations;
        private readonly bool PackXQAnimation;
        private readonly SignatureWriterConfiguration SignatureWriterConfiguration;
        private readonly string ConvertColorspaceSourceProfileFilePath;
        private readonly string ConvertColorspaceTargetProfileFilePath;
        private readonly string FluonConfigurationFilePath;
        private readonly bool LossyNonNftMasterImage;
        private readonly string ImagePackerBatchTemplate;
        private readonly string AnimationPackerFilePath;
        private readonly string AnimationSignatureFontFilePath;
        private readonly string AnimationPackerBatchTemplate;
        private readonly bool CreateNft;
        private readonly bool LightNft;
        private readonly string NftPackerFilePath;
        private readonly string NftPackerBatchTemplate;
        private readonly string ImageNftDescriptorTemplate;
        private readonly string AnimationNftDescriptorTemplate;
        private readonly string ImageGalleryHtmlBlockTemplate;
        private readonly string AnimationGalleryHtmlBlockTemplate;
        private readonly string NftExtraPrivateContentFilePaths;
        /// <summary>
        /// This list and the widths that follow are forwarded to ImageSaver. Only the NFT
        /// still-image path uses all of them; the plain path uses the cover, gallery, thumbnail and
        /// mosaic widths.
        /// </summary>
        private readonly IList<int> SecondaryImageWidths;
        private readonly IList<int> NoColorProfileImageWidths;
        private readonly int CoverWidth;
        private readonly int GalleryWidth;
        private readonly int ThumbnailWidth;
        private readonly int SecondaryMosaicsWidth;
        private readonly IList<int> PrintImageWidths;
        private readonly bool GenerateCoverAndGalleryAndThumbnail;
        private readonly bool GenerateMosaics;
        private readonly FluonGenerationLog FluonGenerationLog;
        /// <summary>
        /// When set, every pass processes only this pixel and breaks into the debugger there (see
        /// ExecuteNormalFlowOrLaunchDebugger); all other pixels keep their default stores.
        /// </summary>
        private readonly Point? PointToDebug;
        /// <summary>
        /// Null until StartFluonGeneration runs. GenerateAndSaveImage dereferences it with "!", so
        /// frame generation is only valid on the worker that this field holds.
        /// </summary>
        private BackgroundWorker? FluonEngineThread;
        /// <summary>
        /// Starts unsignalled. DoWork sets it in a finally block, and StopFluonGeneration blocks on
        /// it until the running generation has actually left GenerateFluon.
        /// </summary>
        private readonly AutoResetEvent FluonEngineThreadResetEvent = new(false);
        /// <summary>
        /// False when no worker has been created yet as well as when the worker has finished.
        /// </summary>
        public bool FluonEngineIsBusy => FluonEngineThread?.IsBusy == true;
        public bool FluonEngineCancellationPending => FluonEngineThread?.CancellationPending == true;

        /// <summary>
        /// A static form of the cancellation check, so the static RecolorFluon can poll a worker
        /// passed to it. A null worker yields false, so a recolor started before any generation
        /// never cancels.
        /// </summary>
        public static bool GetFluonEngineCancellationPending(BackgroundWorker thread)
        {
            return thread?.CancellationPending == true;
        }

        #region Generation progress data and constants

        /// <summary>
        /// Default stratum height-to-width ratio for still images, used when the configuration
        /// forces no ratio and gives no positive StratumHeight. For example, a stratum width of 4
        /// gives a stratum height of 2.25, and a render width of 1920 gives 1080 rows.
        /// </summary>
        public const double StratumHeightImageAspectRatioDef = 0.5625;
        /// <summary>
        /// Default ratio for animations. It currently equals the image default, so the only
        /// difference animations see in GetRenderHeightWithAspectRatio is the rounding of the pixel
        /// height to an even number.
        /// </summary>
        public const double StratumHeightAnimationAspectRatioDef = 0.5625;
        /// <summary>
        /// Placeholder {2} is the 1-based frame index, {0} the number of frames to generate and {1}
        /// the global frame count. In {6:#,##0,} the trailing comma divides by 1000, so a speed of
        /// 2,500,000 pixels per second prints as 2,500 KPx / s.
        /// </summary>
        public const string GenerationProgressInfoTemplate = "FLUON GENERATION PROGRESS\n" +
                                                             "Frame number: {2}/{0} ({1})\n" +
                                                             "Total pixels: {3:#,##0}\n" +
                                                             "Computed pixels: {4:#,##0}\n" +
                                                             "Progress: {5:0.##}%\n" +
                                                             "Speed: {6:#,##0,} KPx / s\n" +
                                                             "Elapsed animation time: {7:0.#} s\n" +
                                                             "Elapsed frame time: {8:0.#} s\n" +
                                                             "Remaining frame time: {9:0.#} s\n" +
                                                             "Iterations animation (no errors): {10:0.#E+00}\n" +
                                                             "Iterations frame (no errors): {11:0.#E+00}\n" +
                                                             "Iterations min (no errors): {12}\n" +
                                                             "Iterations max (no errors): {13}\n" +
                                                             "Codomain radius min: {14:E}\n" +
                                                             "Codomain radius max: {15:E}\n" +
                                                             "Reduced MDN min: {16:E}\n" +
                                                             "Reduced MDN max: {17:E}";
        /// <summary>
        /// Placeholder {0} is the phase name and {1} the percentage. Placeholders {2} to {4} are
        /// the running bounds of the reduced scalar.
        /// </summary>
        public const string RecolorProgressInfoTemplate = "IMAGE RECOLOR PROGRESS\n" +
                                                          "Progress: {1:0.#}% ({0})\n" +
                                                          "Computed reduced scalar min: {2:E}\n" +
                                                          "Computed reduced scalar mid: {3:E}\n" +
                                                          "Computed reduced scalar max: {4:E}";
        /// <summary>
        /// Minimum interval between two progress reports, compared against Environment.TickCount
        /// differences. This keeps per-pixel reporting from flooding ProcessingProgress.
        /// </summary>
        public const int ReportProgressMilliseconds = 500;

        /// <summary>
        /// Read from the start configuration in the constructor and passed to
        /// GenartFilePathProvider, which uses it when naming the output.
        /// </summary>
        private readonly string? GenartNameOverride;
        /// <summary>
        /// Built once in the constructor. It provides every output folder and file path, and
        /// ClearAndCreateFolders is called on it at the start of each generation.
        /// </summary>
        private GenartFilePathProvider GenartFilePathProvider;
        /// <summary>
        /// Summed over every frame of a run and reset only at the start of GenerateFluon. The
        /// fields below it are reset at the start of each frame by GenerateAndSaveImage.
        /// </summary>
        private ulong RealizedIterationsAnimation;
        private ulong RealizedIterationsFrame;
        /// <summary>
        /// Reset to the opposite extremes (Min to int.MaxValue, Max to int.MinValue) so the first
        /// successful pixel sets both. Until a pixel succeeds, the progress text shows those
        /// extremes.
        /// </summary>
        private int RealizedIterationsMin, RealizedIterationsMax;
        private double CodomainRadiusMin, CodomainRadiusMax;
        private double ReducedMdnMin, ReducedMdnMax;

        #endregion

        #region Constructors

        /// <summary>
        /// Only the host and the context are null-checked; every other argument is stored as given.
        /// The auto-save folder, the configuration file path, the name override and the NFT, lossy
        /// and animation flags together decide the folder layout built at the end.
        /// </summary>
        public FluonEngine(IFluonEngineHost fluonEngineHost,
                           IFluonContext fluonContext,
                           int renderWidth,
                           IList<int> secondaryImageWidths,
                           IList<int> noColorProfileImageWidths,
                           int coverWidth,
                           int galleryWidth,
                           int thumbnailWidth,
                           int secondaryMosaicsWidth,
                           IList<int> printImageWidths,
                           bool generateCoverAndGalleryAndThumbnail,
                           bool generateMosaics,
                           bool generateAnimation,
                           bool reduceAnimationFrames,
                           bool packAnimations,
                           bool packXQAnimation,
                           SignatureWriterConfiguration signatureWriterConfiguration,
                           string fluonConfigurationFilePath,
                           string genartAutoSaveFolder,
                           string convertColorspaceSourceProfileFilePath,
                           string convertColorspaceTargetProfileFilePath,
                           bool lossyNonNftMasterImage,
                           string imagePackerBatchTemplate,
                           string animationPackerFilePath,
                           string animationSignatureFontFilePath,
                           string animationPackerBatchTemplate,
                           bool createNft,
                           bool lightNft,
                           string imageNftDescriptorTemplate,
                           string animationNftDescriptorTemplate,
                           string imageGalleryHtmlBlockTemplate,
                           string animationGalleryHtmlBlockTemplate,
                           string nftExtraPrivateContentFilePaths,
                           string nftPackerFilePath,
                           string nftPackerBatchTemplate,
                           ProcessingProgress processingProgress,
                           FluonGenerationLog fluonGenerationLog,
                           Point? pointToDebug)
        {
            FluonEngineHost = fluonEngineHost ?? throw new ArgumentNullException(nameof(fluonEngineHost));
            FluonContext = fluonContext ?? throw new ArgumentNullException(nameof(fluonContext));
            RenderWidth = renderWidth;
            SecondaryImageWidths = secondaryImageWidths;
            NoColorProfileImageWidths = noColorProfileImageWidths;
            CoverWidth = coverWidth;
            GalleryWidth = galleryWidth;
            ThumbnailWidth = thumbnailWidth;
            SecondaryMosaicsWidth = secondaryMosaicsWidth;
            PrintImageWidths = printImageWidths;
            GenerateCoverAndGalleryAndThumbnail = generateCoverAndGalleryAndThumbnail;
            GenerateMosaics = generateMosaics;
            DoGenerateAnimation = generateAnimation;
            ReduceAnimationFrames = reduceAnimationFrames;
            PackAnimations = packAnimations;
            PackXQAnimation = packXQAnimation;
            SignatureWriterConfiguration = signatureWriterConfiguration;
            ConvertColorspaceSourceProfileFilePath = convertColorspaceSourceProfileFilePath;
            ConvertColorspaceTargetProfileFilePath = convertColorspaceTargetProfileFilePath;
            FluonConfigurationFilePath = fluonConfigurationFilePath;
            LossyNonNftMasterImage = lossyNonNftMasterImage;
            ImagePackerBatchTemplate = imagePackerBatchTemplate;
            AnimationPackerFilePath = animationPackerFilePath;
            AnimationSignatureFontFilePath = animationSignatureFontFilePath;
            AnimationPackerBatchTemplate = animationPackerBatchTemplate;
            CreateNft = createNft;
            LightNft = lightNft;
            NftPackerFilePath = nftPackerFilePath;
            NftPackerBatchTemplate = nftPackerBatchTemplate;
            ImageNftDescriptorTemplate = imageNftDescriptorTemplate;
            AnimationNftDescriptorTemplate = animationNftDescriptorTemplate;
            ImageGalleryHtmlBlockTemplate = imageGalleryHtmlBlockTemplate;
            AnimationGalleryHtmlBlockTemplate = animationGalleryHtmlBlockTemplate;
            NftExtraPrivateContentFilePaths = nftExtraPrivateContentFilePaths;
            ProcessingProgress = processingProgress;
            FluonGenerationLog = fluonGenerationLog;
            PointToDebug = pointToDebug;
            // Must run before the provider is created on the next line, because the provider
            // receives this override.
            GenartNameOverride = FluonContext.FluonConfigurationAtStart.GenartName;
            GenartFilePathProvider = new GenartFilePathProvider(genartAutoSaveFolder, FluonConfigurationFilePath, GenartNameOverride, CreateNft, LossyNonNftMasterImage, DoGenerateAnimation);
        }

        #endregion

        #region Interface

        /// <summary>
        /// Takes the render size from an existing frame and delegates to the size-based overload,
        /// so pixel inspection uses the frame's own dimensions.
        /// </summary>
        public static IPixelContext? CreatePixelContextFromPixelLocationWithoutAnimation(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, FluonFrame fluonFrame, int column, int row, out Mdn? domain)
        {
            var renderWidth = fluonFrame.RenderWidth;
            var renderHeight = fluonFrame.RenderHeight;
            return CreatePixelContextFromPixelLocationWithoutAnimation(fluonContext, fluonConfiguration, renderWidth, renderHeight, column, row, out domain);
        }

        /// <summary>
        /// Maps a pixel to its context and domain as a still image would: no animation drivers,
        /// frame index 0 and the image aspect default. An out-of-range column or row returns null
        /// with a null domain instead of throwing.
        /// </summary>
        public static IPixelContext? CreatePixelContextFromPixelLocationWithoutAnimation(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, int renderWidth, int renderHeight, int column, int row, out Mdn? domain)
        {
            if (column < 0 || column >= renderWidth || row < 0 || row >= renderHeight)
            {
                domain = null;
                return null;
            }

            // Item1 is the stratum height. The animation flag only selects between two equal
            // default ratios, so passing false here gives the same stratum height an animation
            // frame would use.
            var stratumHeight = GetRenderHeightWithAspectRatio(fluonConfiguration, renderWidth, false).Item1;
            return CreatePixelContextAndDomainFromPixelLocation(fluonContext, fluonConfiguration, fluonConfiguration.StratumWidth, stratumHeight, renderWidth, renderHeight, column, row, null, 0, false, out domain);
        }

        /// <summary>
        /// Returns null for a zero or negative size. Otherwise it returns a bitmap showing the
        /// palette as a left-to-right gradient.
        /// </summary>
        public static Image? RecolorPalette(IPalette palette, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            return RecolorPaletteForShowcase(palette, width, height);
        }

        /// <summary>
        /// A negative index selects the skip-render color, converted from its 16-bit RGB form. Any
        /// index of 0 or more is looked up in the palette.
        /// </summary>
        public static PixelRgbColor GetColorInPalette(IRgb16Bits colorForSkipRenderAsRgb, IPalette palette, int colorIndex)
        {
            if (colorIndex < 0)
            {
                return PixelRgbColor.FromRgb16Bits(colorForSkipRenderAsRgb);
            }

            return palette.GetColor(colorIndex);
        }

        /// <summary>
        /// Creates a fresh worker on every call and wires its handlers. The reset event is cleared
        /// before the worker starts, so a later StopFluonGeneration waits for this run rather than
        /// returning on a signal left by an earlier one.
        /// </summary>
        public void StartFluonGeneration()
        {
            FluonEngineThread = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            FluonEngineThread.DoWork += FluonEngineThread_DoWork;
            FluonEngineThread.RunWorkerCompleted += FluonEngineThread_RunWorkerCompleted;
            FluonEngineThreadResetEvent.Reset();
            FluonEngineThread.RunWorkerAsync();
        }

        /// <summary>
        /// Cancellation is cooperative: the pixel loops poll CancellationPending and stop, and
        /// GenerateFluon returns null. The wait ends when DoWork's finally block sets the event. If
        /// a run has already ended and nothing has consumed the signal, the wait returns at once
        /// and the auto-reset event clears it.
        /// </summary>
        public void StopFluonGeneration()
        {
            FluonEngineThread?.CancelAsync();
            FluonEngineThreadResetEvent.WaitOne();
        }

        /// <summary>
        /// Recolors an already generated frame for display only: no save buffer, still-image
        /// settings, and the current worker (possibly null) used for cancellation. Returns null if
        /// that worker cancels midway.
        /// </summary>
        public Image? RecolorFluon(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, FluonFrame fluonFrame, Point? pointToDebug = null)
        {
            return RecolorFluon(fluonContext, fluonConfiguration, fluonFrame, true, false, false, FluonEngineThread, ProcessingProgress, FluonGenerationLog, pointToDebug)?.ImageToDisplay;
        }

        #endregion

        /// <summary>
        /// Disposes the latest worker and the reset event. Workers from earlier
        /// StartFluonGeneration calls are not tracked here.
        /// </summary>
        public override void Disposing()
        {
            FluonEngineThread?.Dispose();
            FluonEngineThreadResetEvent.Dispose();
        }

        /// <summary>
        /// Each Parallel.For in this class may use one task per logical processor.
        /// </summary>
        private static int GetMaximumDegreeOfParallelism()
        {
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// Returns (stratum height in domain units, render height in pixels). A forced ratio wins,
        /// then the default ratio when StratumHeight is not positive, and otherwise the ratio of
        /// the explicit height to the width. Example: a forced ratio of 0.75 with StratumWidth 4
        /// gives a stratum height of 3. A render width of 1001 gives 750.75, rounded to 751, and
        /// for an animation 2 × (751 / 2) = 750.
        /// </summary>
        private static (double, int) GetRenderHeightWithAspectRatio(IFluonConfiguration fluonConfiguration, int renderWidth, bool generateAnimation)
        {
            double stratumHeightWithAspectRatio;
            double stratumHeight;
            if (fluonConfiguration.ForcedStratumHeightAspectRatio > 0.0)
            {
                stratumHeightWithAspectRatio = fluonConfiguration.ForcedStratumHeightAspectRatio;
                stratumHeight = fluonConfiguration.StratumWidth * stratumHeightWithAspectRatio;
            }
            else if (fluonConfiguration.StratumHeight <= 0)
            {
                stratumHeightWithAspectRatio = generateAnimation ? StratumHeightAnimationAspectRatioDef : StratumHeightImageAspectRatioDef;
                stratumHeight = fluonConfiguration.StratumWidth * stratumHeightWithAspectRatio;
            }
            else
            {
                stratumHeightWithAspectRatio = fluonConfiguration.StratumHeight / fluonConfiguration.StratumWidth;
                stratumHeight = fluonConfiguration.StratumHeight;
            }

            // A forced render ratio changes only the pixel height, not the stratum height. The
            // stratum is then mapped onto a pixel grid with a different proportion.
            var renderHeightAspectRatio = fluonConfiguration.ForcedRenderHeightAspectRatio > 0.0 ? fluonConfiguration.ForcedRenderHeightAspectRatio : stratumHeightWithAspectRatio;
            var renderHeight = MathLib.RoundInt(renderWidth * renderHeightAspectRatio);
            if (generateAnimation)
            {
                // Integer division rounds an odd height down to the even number below it; even
                // heights are left unchanged.
                renderHeight = 2 * (renderHeight / 2);
            }

            return (stratumHeight, renderHeight);
        }

        /// <summary>
        /// Number of columns left unrendered on each side. Example: a width of 1000 with a fraction
        /// of 0.1 gives 100, so only columns 100 to 899 are computed. A fraction of 0.5 or more
        /// leaves no column in range.
        /// </summary>
        private static int GetSkipRenderPixelsOffset(IFluonConfiguration fluonConfigurationOfFrame, int renderWidth)
        {
            if (fluonConfigurationOfFrame.StratumWidthFractionToSkipRendering <= 0.0)
            {
                return 0;
            }
            else
            {
                return MathLib.RoundInt(renderWidth * fluonConfigurationOfFrame.StratumWidthFractionToSkipRendering);
            }
        }

        #region Augmented generation

        /// <summary>
        /// Any exception from GenerateFluon propagates out of DoWork, where BackgroundWorker
        /// records it as e.Error. The finally block sets the event on success, on cancellation and
        /// on failure alike.
        /// </summary>
        private void FluonEngineThread_DoWork(object? sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = GenerateFluon();
            }
            finally
            {
                FluonEngineThreadResetEvent.Set();
            }
        }

        /// <summary>
        /// DoWork never sets e.Cancel, so a canceled run arrives here with no error and a null
        /// result, and the host receives (null, null). A completed run passes its FluonResult; a
        /// failure passes only the exception.
        /// </summary>
        private void FluonEngineThread_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                FluonEngineHost.FluonGenerationCompleted((FluonResult)e.Result!, null);
            }
            else
            {
                FluonEngineHost.FluonGenerationCompleted(null, e.Error);
            }
        }

        /// <summary>
        /// Marks the start in the generation log and then renders from the context's start
        /// configuration.
        /// </summary>
        private FluonResult? GenerateFluon()
        {
            FluonGenerationLog.StartGeneration();
            return GenerateFluon(FluonContext.FluonConfigurationAtStart);
        }

        /// <summary>
        /// Animations and NFTs need a saved configuration file, which gives the output its name,
        /// and an auto-save folder. A plain still image missing either of these returns early and
        /// is rendered without path checks. Otherwise every path and template the chosen mode needs
        /// must be non-empty, or the run fails before anything is cleared or rendered.
        /// </summary>
        private void ValidateFilePaths()
        {
            if (DoGenerateAnimation || CreateNft)
            {
                if (TextUtil.IsEmpty(FluonConfigurationFilePath))
                {
                    throw new InvalidOperationException("The fluon configuration aren't saved to a file, so there is no name to use.");
                }
                ValidateApplicationProperty(GenartFilePathProvider.GenartAutoSaveFolder, nameof(GenartFilePathProvider.GenartAutoSaveFolder));
            }
            else
            {
                if (TextUtil.IsEmpty(GenartFilePathProvider.GenartAutoSaveFolder) || TextUtil.IsEmpty(FluonConfigurationFilePath))
                {
                    return;
                }
            }

            if (DoGenerateAnimation)
            {
                if (TextUtil.IsEmpty(GenartFilePathProvider.GenartAutoSaveFolder))
                {
                    throw new InvalidOperationException($"Animation frames can be saved only if the application settings contain the folder where the generated images are automatically saved, and if the fluon configuration were saved to a file. Make sure to also set the file path of the animation packer (the default parameters are for FFMPEG).");
                }

                ValidateApplicationProperty(GenartFilePathProvider.AnimationFolder, nameof(GenartFilePathProvider.AnimationFolder));
                ValidateApplicationProperty(GenartFilePathProvider.Animation!.ExportableContentFolder, nameof(GenartFilePathProvider.Animation.ExportableContentFolder));
                ValidateApplicationProperty(GenartFilePathProvider.Animation.AnimationFramesFolder, nameof(GenartFilePathProvider.Animation.AnimationFramesFolder));
                ValidateApplicationProperty(GenartFilePathProvider.Animation.AnimationFrameConfigurationsFolder, nameof(GenartFilePathProvider.Animation.AnimationFrameConfigurationsFolder));
                ValidateApplicationProperty(GenartFilePathProvider.Animation.HighlightFramesFolder, nameof(GenartFilePathProvider.Animation.HighlightFramesFolder));
                if (PackAnimations)
                {
                    ValidateApplicationProperty(AnimationPackerFilePath, nameof(AnimationPackerFilePath));
                    ValidateApplicationProperty(AnimationPackerBatchTemplate, nameof(AnimationPackerBatchTemplate));
                }

                if (CreateNft)
                {
                    ValidateApplicationProperty(AnimationNftDescriptorTemplate, nameof(AnimationNftDescriptorTemplate));
                }
            }
            else
            {
                // The null-conditional on Image lets a missing image-paths object be reported as a
                // missing property instead of a NullReferenceException. The next line then relies
                // on Image being present.
                ValidateApplicationProperty(GenartFilePathProvider.Image?.MasterImageFilePath, nameof(GenartFilePathProvider.Image.MasterImageFilePath));
                ValidateApplicationProperty(GenartFilePathProvider.Image!.ExportableContentFolder, nameof(GenartFilePathProvider.Image.ExportableContentFolder));

                if (CreateNft)
                {
                    ValidateApplicationProperty(ImageNftDescriptorTemplate, nameof(ImageNftDescriptorTemplate));
                }
            }

            if (CreateNft)
            {
                ValidateApplicationProperty(NftPackerFilePath, nameof(NftPackerFilePath));
                ValidateApplicationProperty(NftPackerBatchTemplate, nameof(NftPackerBatchTemplate));
            }
        }

        /// <summary>
        /// A null or empty value throws InvalidOperationException naming the property. A non-empty
        /// value passes without further checks.
        /// </summary>
        private void ValidateApplicationProperty(string? propertyValue, string propertyName)
        {
            if (TextUtil.IsEmpty(propertyValue))
            {
                throw new InvalidOperationException("Application or fluon configuration property \"" + propertyName + "\" is missing.");
            }
        }

        /// <summary>
        /// Called once per pixel from parallel rows. Interlocked makes the count exact across
        /// threads, while the elapsed-ticks test lets through roughly one report per
        /// ReportProgressMilliseconds. The subtraction of two TickCount values still gives the
        /// right interval when the tick counter wraps.
        /// </summary>
        private void ReportImageGenerationProgress(DateTime processingStartTime,
                                                   DateTime frameStartTime,
                                                   DateTime frameGenerationEndTime,
                                                   int numberOfFramesToGenerate,
                                                   int globalFrameCount,
                                                   int globalFrameIndex,
                                                   int totalPixels,
                                                   ref int computedPixels,
                                                   ref int startTime)
        {
            var newComputedPixels = Interlocked.Increment(ref computedPixels);
            var currentTime = Environment.TickCount;
            if (currentTime - startTime >= ReportProgressMilliseconds)
            {
                startTime = currentTime;
                ReportImageGenerationProgress(processingStartTime, frameStartTime, frameGenerationEndTime, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, totalPixels, newComputedPixels);
            }
        }

        /// <summary>
        /// Derives the progress numbers from the counts and timestamps. Example: 250,000 of
        /// 1,000,000 pixels after 10 s gives progress 0.25, so the estimated total is 10 / 0.25 =
        /// 40 s and 30 s remain. Speed divides by the time up to frameGenerationEndTime, which
        /// callers pass as "now" during the loop and fix once the loop ends.
        /// </summary>
        private void ReportImageGenerationProgress(DateTime processingStartTime,
                                                   DateTime frameStartTime,
                                                   DateTime frameGenerationEndTime,
                                                   int numberOfFramesToGenerate,
                                                   int globalFrameCount,
                                                   int globalFrameIndex,
                                                   int totalPixels,
                                                   int computedPixels)
        {
            var now = DateTime.UtcNow;
            var elapsedAnimationTime = (now - processingStartTime).TotalSeconds;
            var elapsedFrameTime = (now - frameStartTime).TotalSeconds;
            var frameGenerationTime = (frameGenerationEndTime - frameStartTime).TotalSeconds;
            var speed = frameGenerationTime > 0.0 ? (computedPixels / frameGenerationTime) : 0.0;
            var frameProgress = (double)computedPixels / totalPixels;
            var remainingFrameTime = Math.Max((frameProgress > 0.0 ? (elapsedFrameTime / frameProgress) : 0.0) - elapsedFrameTime, 0.0);
            var generationProgressInfo = string.Format(GenerationProgressInfoTemplate, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex + 1, totalPixels, computedPixels, 100.0 * frameProgress, speed, elapsedAnimationTime, elapsedFrameTime, remainingFrameTime, RealizedIterationsAnimation, RealizedIterationsFrame, RealizedIterationsMin, RealizedIterationsMax, CodomainRadiusMin, CodomainRadiusMax, ReducedMdnMin, ReducedMdnMax);
            ProcessingProgress.ReportGenerationProgress(generationProgressInfo);
        }

        /// <summary>
        /// The static recolor counterpart of the throttled per-pixel report. Each pass resets
        /// computedPixels to 0 first, so the percentage is per pass, not for the whole recolor.
        /// </summary>
        private static void ReportRecoloringProgress(ref int startTime,
                                                     int totalPixels,
                                                     ref int computedPixels,
                                                     string phaseName,
                                                     double computedReducedScalarMin,
                                                     double computedReducedScalarMid,
                                                     double computedReducedScalarMax,
                                                     ProcessingProgress processingProgress)
        {
            var newComputedPixels = Interlocked.Increment(ref computedPixels);
            var currentTime = Environment.TickCount;
            if (currentTime - startTime >= ReportProgressMilliseconds)
            {
                startTime = currentTime;
                var newProgress = (double)newComputedPixels / totalPixels;
                ReportRecoloringProgress(phaseName, 100.0 * newProgress, computedReducedScalarMin, computedReducedScalarMid, computedReducedScalarMax, processingProgress);
            }
        }

        /// <summary>
        /// Formats the phase name, percentage and scalar bounds into RecolorProgressInfoTemplate
        /// and hands the text to ProcessingProgress.
        /// </summary>
        private static void ReportRecoloringProgress(string phaseName,
                                                     double progress,
                                                     double computedReducedScalarMin,
                                                     double computedReducedScalarMid,
                                                     double computedReducedScalarMax,
                                                     ProcessingProgress processingProgress)
        {
            var recolorProgressInfo = string.Format(RecolorProgressInfoTemplate,
                                                    phaseName,
                                                    progress,
                                                    computedReducedScalarMin,
                                                    computedReducedScalarMid,
                                                    computedReducedScalarMax);
            processingProgress.ReportRecoloringProgress(recolorProgressInfo);
        }

        /// <summary>
        /// Frame-level override paths replace the application paths whenever they have text. A
        /// target profile requires a source profile. Conversion happens only when a target is set
        /// and differs from the source. Otherwise the pixels are loaded as they are and tagged with
        /// the source profile. The out path names the profile to embed, and the caller owns and
        /// disposes the returned image.
        /// </summary>
        private static Image<Rgb48> LoadPixelDataAndConvertBetweenIccProfilesToImageSharp48(Rgb48[] pixels,
                                                                                             int renderWidth,
                                                                                             int renderHeight,
                                                                                             string sourceColorProfileFilePath,
                                                                                             string targetColorProfileFilePath,
                                                                                             string overrideSourceColorProfileFilePath,
                                                                                             string overrideTargetColorProfileFilePath,
                                                                                             ProcessingProgress processingProgress,
                                                                                             out string imageToSaveColorProfileFilePath)
        {
            sourceColorProfileFilePath = TextUtil.HasText(overrideSourceColorProfileFilePath) ? overrideSourceColorProfileFilePath : sourceColorProfileFilePath;
            targetColorProfileFilePath = TextUtil.HasText(overrideTargetColorProfileFilePath) ? overrideTargetColorProfileFilePath : targetColorProfileFilePath;
            if (TextUtil.HasText(targetColorProfileFilePath))
            {
                if (TextUtil.IsEmpty(sourceColorProfileFilePath))
                {
                    throw new InvalidOperationException("Color profile conversion requires the source color profile.");
                }
            }

            processingProgress.ReportStepDetailProgress("Loading pixel data...");
            if (TextUtil.HasText(targetColorProfileFilePath) && TextUtil.Different(sourceColorProfileFilePath, targetColorProfileFilePath))
            {
                // The unconverted image is only an input to the conversion, so it is disposed when
                // this block exits and the converted copy is returned.
                using var imageSharp48 = SixLabors.ImageSharp.Image.LoadPixelData<Rgb48>(pixels, renderWidth, renderHeight);
                processingProgress.ReportStepDetailProgress("Converting between color profiles...");
                imageToSaveColorProfileFilePath = targetColorProfileFilePath;
                var sourceColorProfileUri = FileResources.GetColorProfileUri(sourceColorProfileFilePath);
                var targetColorProfileUri = FileResources.GetColorProfileUri(targetColorProfileFilePath);
                return imageSharp48.ConvertBetweenIccProfilesToImageSharp48(sourceColorProfileUri, targetColorProfileUri);
            }
            else
            {
                imageToSaveColorProfileFilePath = sourceColorProfileFilePath;
                return SixLabors.ImageSharp.Image.LoadPixelData<Rgb48>(pixels, renderWidth, renderHeight);
            }
        }

        #endregion

        #region Animations

        /// <summary>
        /// The PixelContext derives the stratum coordinates of the pixel. The domain is then built
        /// from those coordinates, so the context and the domain always describe the same point.
        /// </summary>
        private static IPixelContext? CreatePixelContextAndDomainFromPixelLocation(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, double stratumWidth, double stratumHeight, int renderWidth, int renderHeight, int column, int row, IAnimationDriversForSegment? animationDriversForSegment, int segmentFrameIndex, bool reduceAnimationFrames, out Mdn? domain)
        {
            var pixelContext = new PixelContext(stratumWidth, stratumHeight, renderWidth, renderHeight, column, row);
            domain = ComposeDomainFromStratumXY(fluonContext, fluonConfiguration, animationDriversForSegment, segmentFrameIndex, reduceAnimationFrames, stratumWidth, stratumHeight, pixelContext.StratumX, pixelContext.StratumY);
            return pixelContext;
        }

        /// <summary>
        /// Places stratumX and stratumY on the two axes the configuration assigns to width and
        /// height, in a value with the configured number of dimensions. Each non-null thread whose
        /// configuration animates may then move that point in turn, in thread order. Threads
        /// without animation are skipped.
        /// </summary>
        private static Mdn ComposeDomainFromStratumXY(IFluonContext fluonContext, IFluonConfiguration fluonConfiguration, IAnimationDriversForSegment? animationDriversForSegment, int segmentFrameIndex, bool reduceAnimationFrames, double stratumWidth, double stratumHeight, double stratumX, double stratumY)
        {
            var domain = Mdn.FromValuesOnAxes(fluonConfiguration.Dimensions, fluonConfiguration.AxisIndexForStratumWidth, stratumX, fluonConfiguration.AxisIndexForStratumHeight, stratumY, fluonConfiguration.DomainOrigin.OperationFlags);
            if (animationDriversForSegment != null)
            {
                foreach (var driverForThread in animationDriversForSegment.Threads)
                {
                    if (driverForThread != null)
                    {
                        if (driverForThread.Configuration.HasAnimation())
                        {
                        	// The frame context counts the segment's forward frames, reverse
                        	// frames excluded, so drivers see the same frame count in both the
                        	// per-pixel and the per-frame calls.
                        	var animationFrameContext = new AnimationFrameContext(animationDriversForSegment.Configuration.GetFrameCount(reduceAnimationFrames), segmentFrameIndex, stratumWidth, stratumHeight);
                            domain = driverForThread.Driver.AffectStratumPoint(fluonContext, driverForThread.Configuration, animationFrameContext, domain);
                        }
                    }
                }
            }

            // The origin is added only after all drivers have run, so drivers work on the point
            // relative to the domain origin.
            return fluonConfiguration.DomainOrigin + domain;
        }

        #region Images and animations

        /// <summary>
        /// Validates the output paths, recreates the folders, clears progress and resets the
        /// animation iteration total before rendering anything. The render height is fixed once
        /// from the start configuration, so every frame has the same size even if drivers change
        /// aspect-related settings. A null return at any point means the run was canceled.
        /// </summary>
        private FluonResult? GenerateFluon(IFluonConfiguration fluonConfigurationAtStart)
        {
            var processingStartTime = DateTime.UtcNow;
            FluonResult? fluonResult = null;

            ValidateFilePaths();
            GenartFilePathProvider.ClearAndCreateFolders();
            ProcessingProgress.ClearProgress();
            var renderHeight = GetRenderHeightWithAspectRatio(fluonConfigurationAtStart, RenderWidth, DoGenerateAnimation).Item2;
            var mdnDegree = fluonConfigurationAtStart.GetMdnDegree();

            RealizedIterationsAnimation = 0UL;
            if (DoGenerateAnimation)
            {
                // Segment 0 must have an animation driver and the start configuration must name an
                // animation mode; either one missing aborts the run before any frame is rendered.
                if (!FluonContext.HasAnimationFromSegment(0))
                {
                    throw new InvalidOperationException("No animation driver was specified.");
                }
                if (!fluonConfigurationAtStart.HasAnimation())
                {
                    throw new InvalidOperationException("No animation mode was specified.");
                }

                ProcessingProgress.ReportStepDetailProgress("Generating animation...");
                // The first value is the denominator in the progress text ("Frame number: i/N");
                // the second is shown beside it in parentheses and also drives the poster frame
                // index.
                var (numberOfFramesToGenerate, globalFrameCount) = AnimationSegmentConfiguration.GetGlobalFrameCountForAnimation(FluonContext.AnimationDriversForSegments, ReduceAnimationFrames);
                var globalFrameIndex = 0;
                AreaAverageColor? firstFrameAverageColor = null;
                SignatureColors? firstFrameSignatureColors = null;
                // Drivers change this clone frame by frame, while the start configuration stays
                // untouched for the packing and NFT parameters read after the loop.
                var fluonConfigurationForNextFrames = fluonConfigurationAtStart.Clone();
                var iSegment = 0;
                foreach (var animationDriversForSegment in FluonContext.AnimationDriversForSegments)
                {
                    if (animationDriversForSegment.HasAnimation())
                    {
                        // Each segment gets its own snapshot of where it began; drivers receive
                        // both this snapshot and the configuration being changed.
                        var fluonConfigurationOnSegmentStart = fluonConfigurationForNextFrames.Clone();
                        // A segment is treated as the last one when the context reports no
                        // animation from the next segment index on. Only the last frame of the
                        // last segment keeps its result and may build a display image.
                        var isLastSegment = !FluonContext.HasAnimationFromSegment(iSegment + 1);
                        fluonResult = GenerateAnimationSegment(FluonContext, fluonConfigurationOnSegmentStart, fluonConfigurationForNextFrames, renderHeight, animationDriversForSegment, isLastSegment, numberOfFramesToGenerate, globalFrameCount, ref globalFrameIndex, processingStartTime, ref firstFrameAverageColor, ref firstFrameSignatureColors);
                        if (fluonResult == null)
                        {
                            ProcessingProgress.ReportStepDetailProgress("Canceled generating animation.");
                            return null;
                        }

                        // When a segment also writes reverse frames, the segment's playback ends
                        // at its starting frame. The next segment therefore continues from the
                        // configuration saved at segment start instead of the one left after the
                        // last forward frame.
                        if (!isLastSegment && animationDriversForSegment.Configuration.IncludeReverseFrames)
                        {
                            fluonConfigurationForNextFrames = fluonConfigurationOnSegmentStart;
                        }
                    }

                    ++iSegment;
                }

                // The animation packing batch is built from the start configuration, the render
                // width and the first frame's signature colors. It is built even when packing is
                // off, and PackAnimations is forwarded to PackerManager.
                var batchFileContent = AnimationPacker.GetPackingBatch(GenartFilePathProvider, AnimationPackerBatchTemplate, AnimationPackerFilePath, fluonConfigurationAtStart.AnimationPackerParameter, AnimationSignatureFontFilePath, fluonConfigurationAtStart.Project, fluonConfigurationAtStart.Author, RenderWidth, firstFrameSignatureColors, PackXQAnimation);
                if (CreateNft)
                {
                    ProcessingProgress.ReportStepDetailProgress("Creating gallery HTML block...");
                    // The gallery height keeps the rendered frame's aspect ratio. For example, a
                    // 1920×1080 render with a gallery width of 960 gives 540.
                    GalleryHtmlBlockGenerator.GenerateForAnimation(GenartFilePathProvider.GenartName, fluonConfigurationAtStart.License, GenartFilePathProvider.Animation!, AnimationGalleryHtmlBlockTemplate, GalleryWidth, MathLib.ResizeHeightToAspectRatio(GalleryWidth, fluonResult.RenderWidth, fluonResult.RenderHeight), mdnDegree);
                    ProcessingProgress.ReportStepDetailProgress("Copying the extra private content...");
                    NftExtraPrivateContent.Copy(NftExtraPrivateContentFilePaths, GenartFilePathProvider.Animation!.NftExtraPrivateContentFolder);
                    ProcessingProgress.ReportStepDetailProgress("Creating NFT descriptor...");
                    // The descriptor's color name comes from the first frame's average over
                    // chromatic pixels, not from the last frame.
                    var roughNamedColor = RoughNamedColor.Get(firstFrameAverageColor.GetChromaticPixelsAverageColor());
                    // The returned private content key is passed to the NFT packing batch built
                    // next.
                    var privateContentKey = NftDescriptorFileGenerator.CreateForAnimation(GenartFilePathProvider.Animation!, AnimationNftDescriptorTemplate, GenartFilePathProvider.GenartName, fluonConfigurationAtStart.Project, fluonConfigurationAtStart.Author, fluonConfigurationAtStart.NftDecryptionKeyPrefix, fluonConfigurationAtStart.License, fluonConfigurationAtStart.Autograph, mdnDegree, true, globalFrameCount, roughNamedColor);
                    ProcessingProgress.ReportStepDetailProgress("Starting NFT packer...");
                    var nftPackerBatchFileContent = NftPackerGenerator.GetAnimationPackingBatch(LightNft, GenartFilePathProvider.Animation!, NftPackerFilePath, NftPackerBatchTemplate, privateContentKey);
                    PackerManager.Pack(GenartFilePathProvider.Animation!.PackerBatchFilePath, batchFileContent, nftPackerBatchFileContent, PackAnimations);
                }
                else
                {
                    ProcessingProgress.ReportStepDetailProgress("Starting animation packer...");
                    PackerManager.Pack(GenartFilePathProvider.Animation!.PackerBatchFilePath, batchFileContent, null, PackAnimations);
                }

                ProcessingProgress.ReportStepDetailProgress("Finished generating animation.");

                return fluonResult;

            }

            ProcessingProgress.ReportStepDetailProgress("Generating image...");
            // A still image has no drivers, so the frame state is initialized once from the start
            // configuration, right before its only frame is rendered.
            FluonContext.InitializeFrameState(fluonConfigurationAtStart);
            // Renders one frame as frame 1 of 1 with segment index 0 and no animation paths. A
            // display image is built only when no NFT is created, and cover/gallery/thumbnail and
            // mosaics follow the engine settings.
            fluonResult = GenerateAndSaveImage(fluonConfigurationAtStart, renderHeight, null, 1, 1, 0, 0, false == CreateNft, processingStartTime, GenerateCoverAndGalleryAndThumbnail, GenerateMosaics, GenartFilePathProvider.GenartFolder, GenartFilePathProvider.Image, null, null, null, null, false, null, null, false, SignatureWriterConfiguration, out var signatureColors);
            if (fluonResult == null)
            {
                ProcessingProgress.ReportStepDetailProgress("Canceled generating image.");
                return null;
            }
            // The image packing batch is built every time, but in this method it is only handed to
            // PackerManager in the NFT branch below.
            var packerBatchFileContent = ImagePacker.GetPackingBatch(GenartFilePathProvider, ImagePackerBatchTemplate, fluonConfigurationAtStart.Project, fluonConfigurationAtStart.Author, GenerateMosaics);
            if (CreateNft)
            {
                ProcessingProgress.ReportStepDetailProgress("Creating gallery HTML block...");
                GalleryHtmlBlockGenerator.GenerateForImage(GenartFilePathProvider.GenartName, fluonConfigurationAtStart.License, GenerateMosaics, GenartFilePathProvider.Image!, ImageGalleryHtmlBlockTemplate, GalleryWidth, MathLib.ResizeHeightToAspectRatio(GalleryWidth, fluonResult.RenderWidth, fluonResult.RenderHeight), ThumbnailWidth, MathLib.ResizeHeightToAspectRatio(ThumbnailWidth, fluonResult.RenderWidth, fluonResult.RenderHeight), mdnDegree);
                ProcessingProgress.ReportStepDetailProgress("Copying the extra private content...");
                NftExtraPrivateContent.Copy(NftExtraPrivateContentFilePaths, GenartFilePathProvider.Image!.NftExtraPrivateContentFolder);
                ProcessingProgress.ReportStepDetailProgress("Creating NFT descriptor...");
                // Uses the rendered frame's own average color, restricted to chromatic pixels, to
                // pick the descriptor's color name.
                var roughNamedColor = RoughNamedColor.Get(fluonResult.FluonFrame.FrameAverageColor.GetChromaticPixelsAverageColor());
                var privateContentKey = NftDescriptorFileGenerator.CreateForImage(GenartFilePathProvider.Image!, ImageNftDescriptorTemplate, GenartFilePathProvider.GenartName, fluonConfigurationAtStart.Project, fluonConfigurationAtStart.Author, fluonConfigurationAtStart.NftDecryptionKeyPrefix, fluonConfigurationAtStart.License, fluonConfigurationAtStart.Autograph, mdnDegree, true, GenerateMosaics, roughNamedColor);
                ProcessingProgress.ReportStepDetailProgress("Starting NFT packer...");
                var nftPackerBatchFileContent = NftPackerGenerator.GetImagePackingBatch(LightNft, GenartFilePathProvider.Image!, NftPackerFilePath, NftPackerBatchTemplate, privateContentKey, GenerateMosaics);
                PackerManager.Pack(GenartFilePathProvider.Image!.PackerBatchFilePath, packerBatchFileContent, nftPackerBatchFileContent, true);
            }

            ProcessingProgress.ReportStepDetailProgress("Finished generating image.");

            return fluonResult;
        }

        /// <summary>
        /// For each frame: drivers update the frame configuration, the context's frame state is
        /// initialized, the frame is rendered and saved, and a copy of its configuration is written
        /// next to it. globalFrameIndex is passed by reference so that numbering continues across
        /// segments. The first frame's colors are handed back for packing and descriptors, and a
        /// null return means cancellation.
        /// </summary>
        private FluonResult? GenerateAnimationSegment(IFluonContext fluonContext, IFluonConfiguration fluonConfigurationOnSegmentStart, IFluonConfiguration fluonConfigurationOfFrame, int renderHeight, IAnimationDriversForSegment animationDriversForSegment, bool isLastSegment, int numberOfFramesToGenerate, int globalFrameCount, ref int globalFrameIndex, DateTime processingStartTime, ref AreaAverageColor? firstFrameAverageColor, ref SignatureColors? firstFrameSignatureColors)
        {
            var animationSegmentConfiguration = animationDriversForSegment.Configuration;
            FluonResult? fluonResult = null;
            var segmentFrameCount = animationSegmentConfiguration.GetFrameCount(ReduceAnimationFrames);
            var segmentStartGlobalFrameIndex = globalFrameIndex;
            // Computed once from the configuration as it stands at segment entry, before this
            // segment's drivers change it. Every frame context in the segment uses this stratum
            // height.
            var stratumHeightWithAspectRatio = GetRenderHeightWithAspectRatio(fluonConfigurationOfFrame, RenderWidth, true).Item1;
            for (var f = 0; f < segmentFrameCount; f++)
            {
                foreach (var driverForThread in animationDriversForSegment.Threads)
                {
                    if (driverForThread != null)
                    {
                        if (driverForThread.Configuration.HasAnimation())
                        {
                        	var animationFrameContext = new AnimationFrameContext(segmentFrameCount, f, fluonConfigurationOfFrame.StratumWidth, stratumHeightWithAspectRatio);
                            // Drivers mutate fluonConfigurationOfFrame in place, using the
                            // segment-start snapshot as reference. The null-conditional skips a
                            // thread whose driver is missing even though its configuration
                            // animates.
                            driverForThread.Driver?.AffectFluonConfigurationOfFrame(fluonContext, fluonConfigurationOnSegmentStart, fluonConfigurationOfFrame, driverForThread.Configuration, animationFrameContext);
                        }
                    }
                }

                // Called after the drivers so the frame state reflects this frame's updated
                // configuration.
                fluonContext.InitializeFrameState(fluonConfigurationOfFrame);
                var animationFrameFilePath = GenartFilePathProvider.Animation!.GetAnimationFrameFilePath(globalFrameIndex);
                // Built from the segment's starting global index, its frame count and f.
                // SaveImages copies the frame only when this path has text.
                var animationReverseFrameFilePath = GenartFilePathProvider.Animation!.GetAnimationReverseFrameFilePath(animationSegmentConfiguration.IncludeReverseFrames, segmentFrameCount, f, segmentStartGlobalFrameIndex);
                (var highlightFrameLosslessFilePath, var highlightFrameLossyFilePath) = GenartFilePathProvider.Animation!.GetHighlightFrameFilePaths(globalFrameIndex);
                // RoundInt of globalFrameCount × AnimationPosterGlobalFrameFraction is passed with
                // segmentFrameCount − 1 to MathLib.Lowest. The poster is written only on the frame
                // whose global index equals the result. The fraction is read from the
                // segment-start configuration, so each segment recomputes it.
                var animationPosterGlobalFrameIndex = Got.Libraries.MathLib.Lowest(Got.Libraries.MathLib.RoundInt(globalFrameCount * fluonConfigurationOnSegmentStart.AnimationPosterGlobalFrameFraction), segmentFrameCount - 1);
                var saveAnimationPoster = globalFrameIndex == animationPosterGlobalFrameIndex;
                var isLastFrameOfLastSegment = isLastSegment && f == segmentFrameCount - 1;
                // Animation frames never build covers or mosaics. A display image is built only
                // for the final frame of the final segment, and only when no NFT is created.
                fluonResult = GenerateAndSaveImage(fluonConfigurationOfFrame, renderHeight, animationDriversForSegment, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, f, isLastFrameOfLastSegment && !CreateNft, processingStartTime, false, false, GenartFilePathProvider.GenartFolder, GenartFilePathProvider.Image, animationFrameFilePath, animationReverseFrameFilePath, highlightFrameLosslessFilePath, highlightFrameLossyFilePath, saveAnimationPoster, GenartFilePathProvider.Animation!.AnimationPosterFilePath, GenartFilePathProvider.Animation!.AnimationPosterCopyFilePath, true, SignatureWriterConfiguration, out var signatureColors);
                if (fluonResult == null)
                {
                    ProcessingProgress.ReportStepDetailProgress("Canceled generating animation.");
                    return null;
                }

                var animationFrameConfigurationFilePath = GenartFilePathProvider.Animation!.GetAnimationFrameConfigurationFilePath(globalFrameIndex);
                ((ConfigurationFile)fluonConfigurationOfFrame).SaveCopy(animationFrameConfigurationFilePath);
                // Only the very first frame of the run supplies the average color and signature
                // colors used by the descriptor and the packer.
                if (globalFrameIndex == 0)
                {
                    firstFrameAverageColor = fluonResult.FluonFrame.FrameAverageColor;
                    firstFrameSignatureColors = signatureColors;
                }

                // Every intermediate frame's result is cleared once saved; only the final frame's
                // result is kept and returned to the host.
                if (!isLastFrameOfLastSegment)
                {
                    fluonResult?.Clear();
                }

                ++globalFrameIndex;
            }

            // Reverse frames take the indexes right after the forward ones. Example: a segment
            // starting at 0 with 30 frames and reverse frames enabled ends with globalFrameIndex
            // 60, where the next segment begins.
            globalFrameIndex += animationSegmentConfiguration.IncludeReverseFrames ? segmentFrameCount : 0;
            return fluonResult;
        }


        /// <summary>
        /// Resets the per-frame statistics, computes every pixel in parallel rows into
        /// fluonFrame.ReducedMdns, then recolors, converts the color profile, derives the signature
        /// colors and saves. It returns null if the worker is canceled during generation or
        /// recoloring. The out signatureColors stays null in that case.
        /// </summary>
        private FluonResult? GenerateAndSaveImage(IFluonConfiguration fluonConfigurationOfFrame,
                                                  int renderHeight,
                                                  IAnimationDriversForSegment? animationDriversForSegment,
                                                  int numberOfFramesToGenerate,
                                                  int globalFrameCount,
                                                  int globalFrameIndex,
                                                  int segmentFrameIndex,
                                                  bool generateImageToDisplay,
                                                  DateTime processingStartTime,
                                                  bool generateCoverAndGalleryAndThumbnail,
                                                  bool generateMosaics,
                                                  string genartFolder,
                                                  ImageContentFilePaths imageContentFilePaths,
                                                  string? animationFrameFilePath,
                                                  string? animationReverseFrameFilePath,
                                                  string? highlightFrameLosslessFilePath,
                                                  string? highlightFrameLossyFilePath,
                                                  bool saveAnimationPoster,
                                                  string? animationPosterFilePath,
                                                  string? animationPosterCopyFilePath,
                                                  bool isAnimation,
                                                  SignatureWriterConfiguration signatureWriterConfiguration,
                                                  out SignatureColors? signatureColors)
        {
            // Shared with every GeneratePixel call of this frame, so the statistic fields are
            // updated one thread at a time.
            object minMaxLock = new();
            signatureColors = null;
            RealizedIterationsFrame = 0;
            RealizedIterationsMin = int.MaxValue;
            RealizedIterationsMax = int.MinValue;
            CodomainRadiusMin = double.MaxValue;
            CodomainRadiusMax = double.MinValue;
            ReducedMdnMin = double.MaxValue;
            ReducedMdnMax = double.MinValue;
            // The isAnimation flag only picks between two equal default ratios here; the render
            // height is already fixed by the caller.
            var stratumHeight = GetRenderHeightWithAspectRatio(fluonConfigurationOfFrame, RenderWidth, isAnimation).Item1;
            // Includes skipped edge columns, which are still counted as computed, so a full frame
            // reaches 100% even when the edges are skipped.
            var totalPixels = RenderWidth * renderHeight;
            var computedPixels = 0;
            int skipRenderPixelsOffset = GetSkipRenderPixelsOffset(fluonConfigurationOfFrame, RenderWidth);
            var fluonFrame = new FluonFrame(fluonConfigurationOfFrame, RenderWidth, renderHeight, fluonConfigurationOfFrame.StratumWidth, stratumHeight);
            var frameStartTime = DateTime.UtcNow;
            var startTime = Environment.TickCount;
            // Reports 0% immediately so the progress text shows the new frame before the first
            // throttled update.
            ReportImageGenerationProgress(processingStartTime, frameStartTime, DateTime.UtcNow, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, totalPixels, 0);
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = GetMaximumDegreeOfParallelism()
            };
            // Rows are spread across tasks, and each task walks its row from left to right. Each
            // pixel writes only its own [row, column] cell, so the frame array needs no lock.
            var loopResult = Parallel.For(0, renderHeight, parallelOptions, (row, state) =>
            {
                {
                    for (var column = 0; column < RenderWidth; ++column)
                    {
                        if (ExecuteNormalFlowOrLaunchDebugger(PointToDebug, column, row))
                        {
                            // Columns inside the skip margin keep their default store and are not
                            // passed to the generator.
                            if (column >= skipRenderPixelsOffset && column < RenderWidth - skipRenderPixelsOffset)
                            {
                                var reducedMdnPixelStore = GeneratePixel(fluonConfigurationOfFrame, renderHeight, animationDriversForSegment, segmentFrameIndex, ReduceAnimationFrames, column, row, stratumHeight, minMaxLock);
                                fluonFrame.ReducedMdns[row, column] = reducedMdnPixelStore;
                            }

                            ReportImageGenerationProgress(processingStartTime, frameStartTime, DateTime.UtcNow, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, totalPixels, ref computedPixels, ref startTime);
                            // Checked after every pixel. Stop prevents new rows from starting, and
                            // the loop result then reports it was not completed, which makes this
                            // method return null.
                            if (FluonEngineThread!.CancellationPending)
                            {
                                state.Stop();
                                return;
                            }
                        }
                    }

                    return;
                }
            });
            if (!loopResult.IsCompleted)
            {
                return null;
            }

            var frameGenerationEndTime = DateTime.UtcNow;
            // Reports the finished frame before recoloring, with the generation end time now fixed
            // for the speed figure.
            ReportImageGenerationProgress(processingStartTime, frameStartTime, frameGenerationEndTime, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, totalPixels, totalPixels);
            // The save buffer is always requested here, while the display bitmap only when asked.
            // The frame's average color is filled in during this call, before it is read below.
            var recolorFluonResult = RecolorFluon(FluonContext, fluonConfigurationOfFrame, fluonFrame, generateImageToDisplay, true, isAnimation, FluonEngineThread, ProcessingProgress, FluonGenerationLog, PointToDebug);
            // Cancellation is checked again because recoloring may finish its last pass just as a
            // cancel request arrives.
            if (recolorFluonResult == null || FluonEngineThread!.CancellationPending)
            {
                return null;
            }

            // The converted image is disposed when this method returns, after SaveImages has
            // written every file from it.
            using var imageToSave = LoadPixelDataAndConvertBetweenIccProfilesToImageSharp48(recolorFluonResult.ImageToSave.Pixels, RenderWidth, renderHeight, ConvertColorspaceSourceProfileFilePath, ConvertColorspaceTargetProfileFilePath, fluonConfigurationOfFrame.ConvertColorspaceSourceProfileFilePathOverride, fluonConfigurationOfFrame.ConvertColorspaceTargetProfileFilePathOverride, ProcessingProgress, out var imageToSaveColorProfileFilePath);
            // Signature colors are taken from the image as it will be saved, that is after any
            // profile conversion, and they are returned to the caller through the out parameter.
            signatureColors = SignatureWriter.GetColors(imageToSave, fluonFrame.FrameAverageColor, signatureWriterConfiguration, fluonConfigurationOfFrame.SignatureBackgroundColorLightnessShift, fluonConfigurationOfFrame.SignatureBorderColorLightnessOverrideDistance, fluonConfigurationOfFrame.Author, false);
            // Highlight frames apply only to animations that create an NFT, and the segment
            // configuration decides per segment frame index.
            var saveHighlightFrame = isAnimation && CreateNft && animationDriversForSegment!.Configuration.ShouldSaveHighlightFrame(segmentFrameIndex);
            var project = fluonConfigurationOfFrame.Project;
            var author = fluonConfigurationOfFrame.Author;
            // For a still image the frame path is null; SaveImages uses it only in the animation
            // branch and in its error message.
            SaveImages(generateCoverAndGalleryAndThumbnail, generateMosaics, fluonConfigurationOfFrame.MosaicColumns, fluonConfigurationOfFrame.MosaicRows, fluonConfigurationOfFrame.NumberOfMosaicsForEachGridSize, imageContentFilePaths, animationFrameFilePath!, animationReverseFrameFilePath, saveHighlightFrame, highlightFrameLosslessFilePath, highlightFrameLossyFilePath, saveAnimationPoster, animationPosterFilePath, animationPosterCopyFilePath, signatureWriterConfiguration, signatureColors, imageToSave, imageToSaveColorProfileFilePath, fluonFrame.FrameAverageColor, project, author);
            // A second 100% report after saving, so the elapsed times include the time spent
            // saving while the speed stays based on generation time.
            ReportImageGenerationProgress(processingStartTime, frameStartTime, frameGenerationEndTime, numberOfFramesToGenerate, globalFrameCount, globalFrameIndex, totalPixels, totalPixels);
            // The result keeps the palette that was active for this frame, the frame data, the
            // optional display image and the genart folder.
            return new FluonResult(FluonContext.ActivePalette, fluonFrame, recolorFluonResult.ImageToDisplay, genartFolder);
        }

        /// <summary>
        /// Writes the files for one frame. Animations get a PNG frame (plus a lossy highlight when
        /// asked), an optional poster with a copy, and file copies for reverse and lossless
        /// highlight frames. NFT still images go through SaveNftImages. Plain still images get a
        /// master image, optionally with cover, gallery and thumbnail, plus a duplicate copy. Any
        /// failure is rethrown as ApplicationException naming the affected path.
        /// </summary>
        private void SaveImages(bool generateCoverAndGalleryAndThumbnail,
                               bool generateMosaics,
                               IList<int> mosaicColumns,
                               IList<int> mosaicRows,
                               int numberOfMosaicsForEachGridSize,
                               ImageContentFilePaths imageContentFilePaths,
                               string animationFrameFilePath,
                               string? animationReverseFrameFilePath,
                               bool saveHighlightFrame,
                               string? highlightFrameLosslessFilePath,
                               string? highlightFrameLossyFilePath,
                               bool saveAnimationPoster,
                               string? animationPosterFilePath,
                               string? animationPosterCopyFilePath,
                               SignatureWriterConfiguration signatureWriterConfiguration,
                               SignatureColors? signatureColors,
                               Image<Rgb48> imageToSave,
                               string? imageToSaveColorProfileFilePath,
                               AreaAverageColor frameAverageColor,
                               string project,
                               string author)
        {
            ProcessingProgress.ReportStepDetailProgress("Auto saving images...");
            try
            {
                // The branch follows the engine's DoGenerateAnimation setting, not the frame's
                // isAnimation argument.
                if (DoGenerateAnimation)
                {
                    if (saveHighlightFrame)
                    {
                        ImageSaver.SavePngAndJpg(imageToSave, animationFrameFilePath, highlightFrameLossyFilePath!, imageToSaveColorProfileFilePath, null, project, author, false, 0, 0, ProcessingProgress.ReportStepDetailProgress);
                    }
                    else
                    {
                        ImageSaver.SavePng(imageToSave, animationFrameFilePath, imageToSaveColorProfileFilePath, project, author, false, 0, 0, ProcessingProgress.ReportStepDetailProgress);
                    }

                    if (saveAnimationPoster)
                    {
                        // The poster is a JPG written at GalleryWidth; it is then copied to a
                        // second path, overwriting any earlier copy.
                        ImageSaver.SaveJpg(imageToSave, animationPosterFilePath!, imageToSaveColorProfileFilePath, project, author, GalleryWidth, 0, ProcessingProgress.ReportStepDetailProgress);
                        File.Copy(animationPosterFilePath!, animationPosterCopyFilePath!, true);
                    }

                    if (TextUtil.HasText(animationReverseFrameFilePath))
                    {
                        // A reverse frame is a byte-for-byte copy of the forward frame written
                        // just above, stored under its reversed index.
                        File.Copy(animationFrameFilePath, animationReverseFrameFilePath, true);
                    }

                    if (TextUtil.HasText(highlightFrameLosslessFilePath) & saveHighlightFrame)
                    {
                        File.Copy(animationFrameFilePath, highlightFrameLosslessFilePath, true);
                    }
                }
                else if (CreateNft)
                {
                    ImageSaver.SaveNftImages(imageToSave, SecondaryImageWidths, NoColorProfileImageWidths, CoverWidth, GalleryWidth, ThumbnailWidth, SecondaryMosaicsWidth, PrintImageWidths, imageToSaveColorProfileFilePath, project, author, imageContentFilePaths.MasterImageFilePath, imageContentFilePaths.SecondaryImageFilePathTemplate, imageContentFilePaths.NoColorProfileImageFilePathTemplate, imageContentFilePaths.MasterImageCoverFilePath, imageContentFilePaths.MasterImageSrgbCoverFilePath, imageContentFilePaths.MasterImageGalleryFilePath, imageContentFilePaths.MasterImageThumbnailFilePath, generateMosaics, imageContentFilePaths.MainMosaicFilePathTemplate, imageContentFilePaths.SecondaryMosaicsFilePathTemplate, imageContentFilePaths.NoColorProfileMosaicFilePathTemplate, imageContentFilePaths.MosaicCoverFilePath, imageContentFilePaths.MosaicGalleryFilePath, imageContentFilePaths.MosaicThumbnailFilePath, imageContentFilePaths.MosaicConfigurationFilePathTemplate, imageContentFilePaths.PrintImageFilePathTemplate, mosaicColumns, mosaicRows, numberOfMosaicsForEachGridSize, frameAverageColor, signatureWriterConfiguration, signatureColors, ProcessingProgress.ReportStepDetailProgress);
                }
                else if (imageContentFilePaths != null)
                {
                    if (generateCoverAndGalleryAndThumbnail)
                    {
                        ImageSaver.SaveMasterImageAndCoverAndGalleryAndThumbnail(imageToSave, CoverWidth, GalleryWidth, ThumbnailWidth, SecondaryMosaicsWidth, imageToSaveColorProfileFilePath, project, author, imageContentFilePaths.MasterImageFilePath, imageContentFilePaths.MasterImageCoverFilePath, imageContentFilePaths.MasterImageGalleryFilePath, imageContentFilePaths.MasterImageThumbnailFilePath, generateMosaics, imageContentFilePaths.MainMosaicFilePathTemplate, imageContentFilePaths.SecondaryMosaicsFilePathTemplate, imageContentFilePaths.NoColorProfileMosaicFilePathTemplate, imageContentFilePaths.MosaicCoverFilePath, imageContentFilePaths.MosaicGalleryFilePath, imageContentFilePaths.MosaicThumbnailFilePath, imageContentFilePaths.MosaicConfigurationFilePathTemplate, mosaicColumns, mosaicRows, numberOfMosaicsForEachGridSize, frameAverageColor, signatureWriterConfiguration, signatureColors, ProcessingProgress.ReportStepDetailProgress);
                    }
                    else if (LossyNonNftMasterImage)
                    {
                        ImageSaver.SaveJpg(imageToSave, imageContentFilePaths.MasterImageFilePath, imageToSaveColorProfileFilePath, project, author, 0, 0, ProcessingProgress.ReportStepDetailProgress);
                    }
                    else
                    {
                        ImageSaver.SavePng(imageToSave, imageContentFilePaths.MasterImageFilePath, imageToSaveColorProfileFilePath, project, author, false, 0, 0, ProcessingProgress.ReportStepDetailProgress);
                    }

                    // The duplicate is copied from the master file after it has been written, so
                    // both hold the same bytes whichever format was chosen above.
                    File.Copy(imageContentFilePaths.MasterImageFilePath, imageContentFilePaths.DuplicateImageFilePath, true);
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception; the message names the
                // master image path when image paths exist, otherwise the animation frame path.
                throw new ApplicationException("Failed to save file (or related to)\"" + (imageContentFilePaths?.MasterImageFilePath ?? animationFrameFilePath) + "\". Try to change in the configuration the folder where to auto-save images and animations.", ex);
            }

            ProcessingProgress.ReportStepDetailProgress("Finished saving images.");
        }

        #endregion

        #endregion

        /// <summary>
        /// Builds the pixel's domain, optionally projects it, runs the generator and packs the
        /// reduced result with its stratum coordinates, escape flag and iteration count. An error
        /// at any step returns the error store before the shared statistics are touched, so failed
        /// pixels never affect the min/max values.
        /// </summary>
        private ReducedMdnPixelStore GeneratePixel(IFluonConfiguration fluonConfigurationOfFrame,
                                                   int renderHeight,
                                                   IAnimationDriversForSegment? animationDriversForSegment,
                                                   int segmentFrameIndex,
                                                   bool reduceAnimationFrames,
                                                   int column,
                                                   int row,
                                                   double stratumHeight,
                                                   object minMaxLock)
        {
            var pixelContext = CreatePixelContextAndDomainFromPixelLocation(FluonContext, fluonConfigurationOfFrame, fluonConfigurationOfFrame.StratumWidth, stratumHeight, RenderWidth, renderHeight, column, row, animationDriversForSegment, segmentFrameIndex, reduceAnimationFrames, out var domain);
            // The projector runs here only when the generator does not call it itself, so a domain
            // is never projected twice.
            if (FluonContext.DomainProjector != null && !FluonContext.FluonGenerator.CallsDomainProjector)
            {
                domain = FluonContext.DomainProjector.Project(FluonContext, fluonConfigurationOfFrame, pixelContext!, domain!);
                if (domain.HasError())
                {
                    return ReducedMdnPixelStore.GetWithError();
                }

            }

            var generatedCodomainContext = FluonContext.FluonGenerator.Compute(FluonContext, fluonConfigurationOfFrame, pixelContext!, domain!);
            if (generatedCodomainContext.GetHasError())
            {
                return ReducedMdnPixelStore.GetWithError();
            }

            // Only Mdn-based codomain contexts report a radius; any other context counts as radius
            // 0 in the min/max.
            var codomainRadius = generatedCodomainContext is GeneratedCodomainContextForMdn generatedCodomainContextForMdn ? generatedCodomainContextForMdn.Codomain.RadiusA : 0.0;
            var reducedMdn = generatedCodomainContext.ReducedMdn;
            if (reducedMdn.HasError())
            {
                return ReducedMdnPixelStore.GetWithError();
            }

            // Both iteration totals are unsigned 64-bit so that large frames and long animations
            // do not overflow. The running bounds are updated together under the frame's lock.
            lock (minMaxLock)
            {
                RealizedIterationsFrame += (ulong)generatedCodomainContext.RealizedIterations;
                RealizedIterationsAnimation += (ulong)generatedCodomainContext.RealizedIterations;
                (RealizedIterationsMin, RealizedIterationsMax) = MathLib.GetMinMax(generatedCodomainContext.RealizedIterations, RealizedIterationsMin, RealizedIterationsMax);
                (CodomainRadiusMin, CodomainRadiusMax) = MathLib.GetMinMax(codomainRadius, CodomainRadiusMin, CodomainRadiusMax);
                (ReducedMdnMin, ReducedMdnMax) = MathLib.GetMinMax(reducedMdn.Main, ReducedMdnMin, ReducedMdnMax);
            }

            return new ReducedMdnPixelStore(pixelContext!.StratumX, pixelContext.StratumY, reducedMdn, generatedCodomainContext.HasEscaped, generatedCodomainContext.RealizedIterations);
        }

        #region Recoloring

        /// <summary>
        /// Turns the reduced values of a frame into colors in four parallel passes: scalar
        /// reduction, color reduction with extraction, antialiasing into the 48-bit save buffer,
        /// and an optional 24-bit display bitmap. Each pass restarts the progress counter and may
        /// stop on cancellation, returning null. Without a display image the intermediate arrays
        /// are cleared to free memory.
        /// </summary>
        private static unsafe RecolorFluonResult? RecolorFluon(IFluonContext fluonContext,
                                                                IFluonConfiguration fluonConfiguration,
                                                                FluonFrame fluonFrame,
                                                                bool generateImageToDisplay,
                                                                bool generateImageToSave,
                                                                bool isAnimation,
                                                                BackgroundWorker fluonEngineThread,
                                                                ProcessingProgress processingProgress,
                                                                FluonGenerationLog fluonGenerationLog,
                                                                Point? pointToDebug)
        {
            // A missing frame is rejected up front, before any pass touches its arrays.
            if (fluonFrame == null)
            {
                throw new InvalidOperationException(nameof(fluonFrame));
            }
            object minMaxLock = new();
            object frameAverageColorLock = new();
            var computedReducedScalarMin = double.MaxValue;
            var computedReducedScalarMax = double.MinValue;
            var renderWidth = fluonFrame.RenderWidth;
            var renderHeight = fluonFrame.RenderHeight;
            var totalPixels = renderWidth * renderHeight;
            var skipRenderPixelsOffset = GetSkipRenderPixelsOffset(fluonConfiguration, renderWidth);
            var startTime = Environment.TickCount;
            processingProgress.ReportStepDetailProgress("Coloring...");
            var parallelOptions = new ParallelOptions
            {
                MaxDegreeOfParallelism = GetMaximumDegreeOfParallelism()
            };
            var computedPixels = 0;
            //extract scalar values
            var loopResult = Parallel.For(0, renderHeight, parallelOptions, (row, state) =>
            {
                {
                    for (var column = 0; column < renderWidth; ++column)
                    {
                        if (ExecuteNormalFlowOrLaunchDebugger(pointToDebug, column, row))
                        {
                            if (column >= skipRenderPixelsOffset && column < renderWidth - skipRenderPixelsOffset)
                            {
                                var reducedMdnPixelStore = fluonFrame.ReducedMdns[row, column];
                                var reducedMdn = reducedMdnPixelStore.ReducedMdn;
                                var pixelContext = new PixelContext(fluonConfiguration.StratumWidth, fluonFrame.StratumHeight, renderWidth, renderHeight, column, row);
                                if (reducedMdnPixelStore.GetHasError())
                                {
                                    fluonFrame.ReducedScalars[row, column] = ReducedScalarPixelStore.GetWithError();
                                }
                                else
                                {
                                    // Without a scalar reducer the reduced Mdn value is used
                                    // unchanged as the scalar.
                                    var reducedScalar = fluonContext.ScalarReducer!=null? fluonContext.ScalarReducer.Reduce(fluonContext, fluonConfiguration, pixelContext, reducedMdn) : reducedMdn;
                                    if (reducedScalar.HasError())
                                    {
                                        fluonFrame.ReducedScalars[row, column] = ReducedScalarPixelStore.GetWithError();
                                    }
                                    else
                                    {
                                        if (fluonConfiguration.ScalarReducerPostAbs)
                                        {
                                            // Takes the absolute value of both parts; for example
                                            // (−2.5, 0.3) becomes (2.5, 0.3). The bounds below are
                                            // then computed from the absolute values.
                                            reducedScalar = new ColorDeterminant(MathLib.Abs(reducedScalar.Main), MathLib.Abs(reducedScalar.Support));
                                        }

                                        fluonFrame.ReducedScalars[row, column] = new ReducedScalarPixelStore(reducedScalar, reducedMdnPixelStore.HasEscaped);
                                        // Only successfully reduced pixels contribute, so error
                                        // pixels cannot stretch the scalar range used by the color
                                        // reducers.
                                        lock (minMaxLock)
                                        {
                                            (computedReducedScalarMin, computedReducedScalarMax) = MathLib.GetMinMax(reducedScalar.Main, computedReducedScalarMin, computedReducedScalarMax);
                                        }
                                    }
                                }
                            }

                            // The middle bound is derived from the running min and max only for
                            // the progress text; the final bounds are set on the frame after the
                            // pass.
                            var (_, _, computedReducedScalarMid, _) = FluonEngineColorReducer.GetReducedScalarBounds(fluonConfiguration, isAnimation, computedReducedScalarMin, computedReducedScalarMax);
                            ReportRecoloringProgress(ref startTime, totalPixels, ref computedPixels, "#1/4: scalar reducer", computedReducedScalarMin, computedReducedScalarMid, computedReducedScalarMax, processingProgress);
                            if (GetFluonEngineCancellationPending(fluonEngineThread))
                            {
                                state.Stop();
                                return;
                            }
                        }
                    }

                    return;
                }
            });
            if (!loopResult.IsCompleted)
            {
                return null;
            }
            // The frame's bounds must be set before pass 2, whose progress reports read them back
            // from the frame.
            fluonFrame.SetReducedScalarBounds(fluonConfiguration, isAnimation, computedReducedScalarMin, computedReducedScalarMax);

            computedPixels = 0;
            // Found once per recolor from the active palette and shared by every pixel of pass 2.
            var kaleidoscopeInflection = fluonContext.ActivePalette.FindKaleidoscopeInflection();
            //apply color reducers
            loopResult = Parallel.For(0, renderHeight, parallelOptions, (row, state) =>
            {
                {
                    for (var column = 0; column < renderWidth; ++column)
                    {
                        if (ExecuteNormalFlowOrLaunchDebugger(pointToDebug, column, row))
                        {
                            // Pass 2 reads the generation store too, because the color reducer
                            // needs to know whether the pixel escaped.
                            var reducedMdnPixelStore = fluonFrame.ReducedMdns[row, column];
                            var reducedScalarPixelStore = fluonFrame.ReducedScalars[row, column];
                            var reducedScalar = reducedScalarPixelStore.ReducedScalar;
                            var pixelContext = new PixelContext(fluonConfiguration.StratumWidth, fluonFrame.StratumHeight, renderWidth, renderHeight, column, row);
                            if (column >= skipRenderPixelsOffset && column < renderWidth - skipRenderPixelsOffset)
                            {
                                ReducedColorPixelStore reducedColorPixelStore;
                                ColorDeterminant extendedReducedScalar;
                                ExtractedColor extractedColor;
                                // The scalar store decides, with the configuration, whether the
                                // pixel gets a reduced color or the color for an unrenderable
                                // pixel.
                                if (reducedScalarPixelStore.GetMayRenderPixel(fluonConfiguration))
                                {
                                    var finalValue = FluonEngineColorReducer.ApplyColorReducer(fluonContext, fluonConfiguration, pixelContext, isAnimation, computedReducedScalarMin, computedReducedScalarMax, kaleidoscopeInflection, reducedScalar.Main, reducedMdnPixelStore.HasEscaped, out var appliedColorReducer);
                                    var support = reducedScalar.Support;
                                    extendedReducedScalar = new ColorDeterminant(finalValue, support);
                                    // A color reducer can itself produce an error value; such a
                                    // pixel falls back to the unrenderable color and is flagged as
                                    // an error.
                                    if (extendedReducedScalar.HasError())
                                    {
                                        reducedColorPixelStore = ReducedColorPixelStore.GetWithError();
                                        extractedColor = FluonEngineColorReducer.GetColorForUnrenderablePixel(fluonContext, fluonConfiguration, pixelContext, kaleidoscopeInflection, reducedColorPixelStore.GetHasError());
                                    }
                                    else
                                    {
                                        reducedColorPixelStore = new ReducedColorPixelStore(extendedReducedScalar, appliedColorReducer, true);
                                        extractedColor = fluonContext.ColorExtractor.Extract(fluonContext, fluonConfiguration, pixelContext, extendedReducedScalar);
                                        // Only successfully extracted colors are added to the
                                        // frame average; unrenderable and error pixels are left
                                        // out. The lock serializes additions from parallel rows.
                                        lock (frameAverageColorLock)
                                        {
                                            fluonFrame.FrameAverageColor.AddPixelColor(extractedColor.Color);
                                        }
                                    }
                                }
                                else
                                {
                                    if (reducedScalarPixelStore.GetHasError())
                                    {
                                        reducedColorPixelStore = ReducedColorPixelStore.GetWithError();
                                    }
                                    else
                                    {
                                        // A pixel that may not render but has no error gets an
                                        // empty determinant marked Low and flagged as not
                                        // rendered.
                                        reducedColorPixelStore = new ReducedColorPixelStore(new ColorDeterminant(), AppliedColorReducer.Low, false);
                                    }

                                    // The unrenderable color is told whether the pixel failed, so
                                    // errors and non-rendered pixels can be colored differently.
                                    extractedColor = FluonEngineColorReducer.GetColorForUnrenderablePixel(fluonContext, fluonConfiguration, pixelContext, kaleidoscopeInflection, reducedColorPixelStore.GetHasError());
                                }

                                fluonFrame.ReducedColors[row, column] = reducedColorPixelStore;
                                fluonFrame.ExtractedColors[row, column] = new ExtractedColorPixelStore(extractedColor);
                            }

                            ReportRecoloringProgress(ref startTime, totalPixels, ref computedPixels, "#2/4: reduced colors, RGB colors", fluonFrame.ComputedReducedScalarMin, fluonFrame.ComputedReducedScalarMid, fluonFrame.ComputedReducedScalarMax, processingProgress);
                            if (GetFluonEngineCancellationPending(fluonEngineThread))
                            {
                                state.Stop();
                                return;
                            }
                        }
                    }

                    return;
                }
            });

            if (!loopResult.IsCompleted)
            {
                return null;
            }
            // Without a display image, these arrays are no longer needed once colors are
            // extracted. The extracted colors remain until pass 3 has read them.
            if (!generateImageToDisplay)
            {
                fluonFrame.ClearReducedMdns();
                fluonFrame.ClearReducedScalars();
                fluonFrame.ClearReducedColors();
            }

            computedPixels = 0;
            // Reads neighbouring extracted colors, which is why pass 2 must finish for the whole
            // frame before this pass starts.
            var antialiasingEngine = new AntialiasingEngine(fluonConfiguration.Antialiasing, renderWidth, renderHeight, fluonFrame.ExtractedColors);
            var imageToSave = generateImageToSave ? new PngImageData(renderWidth, renderHeight) : null;
            var pixelsToSave = generateImageToSave ? imageToSave!.Pixels : null;
            // When antialiasing does not apply to this mode, the array stays null and both outputs
            // use the extracted colors directly.
            var antialiasedColors = fluonConfiguration.Antialiasing.GetApplyAntialiasing(isAnimation) ? new PixelRgbColor[renderHeight, renderWidth] : null;
            loopResult = Parallel.For(0, renderHeight, parallelOptions, (row, state) =>
            {
                for (var column = 0; column < renderWidth; ++column)
                {
                    if (ExecuteNormalFlowOrLaunchDebugger(pointToDebug, column, row))
                    {
                        var color = fluonFrame.ExtractedColors[row, column].ExtractedColor.Color;
                        if (column >= skipRenderPixelsOffset && column < renderWidth - skipRenderPixelsOffset)
                        {
                            if (antialiasedColors != null)
                            {
                                color = antialiasingEngine.ForPixel(row, column);
                                antialiasedColors[row, column] = color;
                            }
                        }

                        if (generateImageToSave)
                        {
                            // The save buffer is row-major, so pixel (row, column) sits at row ×
                            // width + column; the 16-bit channels go into Rgb48 in R, G, B order.
                            pixelsToSave![row * imageToSave!.Width + column] = new Rgb48(color.R, color.G, color.B);
                        }

                        ReportRecoloringProgress(ref startTime, totalPixels, ref computedPixels, "#3/4: extracting colors and creating bitmap to save", fluonFrame.ComputedReducedScalarMin, fluonFrame.ComputedReducedScalarMid, fluonFrame.ComputedReducedScalarMax, processingProgress);
                        if (GetFluonEngineCancellationPending(fluonEngineThread))
                        {
                            state.Stop();
                            return;
                        }
                    }
                }

                return;
            });

            if (!loopResult.IsCompleted)
            {
                return null;
            }
            computedPixels = 0;
            Bitmap? imageToDisplay = null;
            if (generateImageToDisplay)
            {
                try
                {
                    // The display bitmap is 24 bits per pixel. Rows are addressed through the
                    // stride because it may exceed 3 × width, and each pixel's bytes are written
                    // in B, G, R order as that format stores them.
                    imageToDisplay = new Bitmap(renderWidth, renderHeight, PixelFormat.Format24bppRgb);
                    var fullRect = new Rectangle(0, 0, renderWidth, renderHeight);
                    var imageDataToDisplay = imageToDisplay?.LockBits(fullRect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                    var pixelsToDisplay = (byte*)imageDataToDisplay!.Scan0.ToPointer();
                    var strideToDisplay = imageDataToDisplay.Stride;
                    loopResult = Parallel.For(0, renderHeight, parallelOptions, (row, state) =>
                    {
                        for (var column = 0; column < renderWidth; ++column)
                        {
                            // Uses the antialiased color when pass 3 produced one, otherwise the
                            // extracted color.
                            var displayColor = antialiasedColors == null ? fluonFrame.ExtractedColors[row, column].ExtractedColor.Color : antialiasedColors[row, column];
                            pixelsToDisplay[row * strideToDisplay + 3 * column] = displayColor.B8Bits;
                            pixelsToDisplay[row * strideToDisplay + 3 * column + 1] = displayColor.G8Bits;
                            pixelsToDisplay[row * strideToDisplay + 3 * column + 2] = displayColor.R8Bits;
                            ReportRecoloringProgress(ref startTime, totalPixels, ref computedPixels, "#4/4: creating display bitmap", fluonFrame.ComputedReducedScalarMin, fluonFrame.ComputedReducedScalarMid, fluonFrame.ComputedReducedScalarMax, processingProgress);
                            if (GetFluonEngineCancellationPending(fluonEngineThread))
                            {
                                state.Stop();
                                return;
                            }
                        }

                        return;
                    });
                    // The bits are unlocked before the cancellation check, so the bitmap is never
                    // left locked when this method returns null.
                    imageToDisplay?.UnlockBits(imageDataToDisplay);
                    if (!loopResult.IsCompleted)
                    {
                        return null;
                    }
                }
                catch
                {
                    // On any exception the partially written bitmap is disposed before the
                    // exception is rethrown.
                    imageToDisplay?.Dispose();
                    imageToDisplay = null;
                    throw;
                }
            }

            // Without a display image the extracted colors are cleared only now, since both the
            // save buffer pass and the antialiasing engine needed them.
            if (!generateImageToDisplay)
            {
                fluonFrame.ClearExtractedColors();
            }

            // A final 100% report closes the recolor, whatever the last throttled report showed.
            ReportRecoloringProgress("recolor", 100.0, fluonFrame.ComputedReducedScalarMin, fluonFrame.ComputedReducedScalarMid, fluonFrame.ComputedReducedScalarMax, processingProgress);
            processingProgress.ReportStepDetailProgress("Finished coloring.");
            // The display image is null when none was requested; the save buffer is null when
            // generateImageToSave was false.
            return new RecolorFluonResult(imageToDisplay, imageToSave);
        }

        #endregion

        #region Palette showcase recoloring

        /// <summary>
        /// Fills each column with one palette color, so the image reads as the palette from left to
        /// right. The position for a column is column / (width − 1); for example a width of 5 gives
        /// 0, 0.25, 0.5, 0.75 and 1. Columns run in parallel and each writes only its own bytes.
        /// </summary>
        private static unsafe Image? RecolorPaletteForShowcase(IPalette palette, int width, int height)
        {
            Bitmap? imageToDisplay = null;
            try
            {
                imageToDisplay = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                var fullRect = new Rectangle(0, 0, width, height);
                var imageDataToDisplay = imageToDisplay.LockBits(fullRect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                var pixels = (byte*)imageDataToDisplay.Scan0.ToPointer();
                var widthStride = imageDataToDisplay.Stride;
                Parallel.For(0, width, (column, state) =>
                {
                    var palettePosition = (double)column / (width - 1);
                    var color = palette.GetColorForShowcase(palettePosition);
                    for (var row = 0; row < height; ++row)
                    {
                        pixels[row * widthStride + 3 * column] = color.B8Bits;
                        pixels[row * widthStride + 3 * column + 1] = color.G8Bits;
                        pixels[row * widthStride + 3 * column + 2] = color.R8Bits;
                    }

                    return;
                });
                // The bits are unlocked once every column is written. Any exception disposes the
                // bitmap before it is rethrown.
                imageToDisplay.UnlockBits(imageDataToDisplay);
            }
            catch
            {
                imageToDisplay?.Dispose();
                throw;
            }

            return imageToDisplay;
        }

        #endregion

        /// <summary>
        /// With no debug point, every pixel takes the normal path. With a debug point, only that
        /// pixel returns true, so each pass computes just that one pixel.
        /// </summary>
        private static bool ExecuteNormalFlowOrLaunchDebugger(Point? pointToDebug, int column, int row)
        {
            if (pointToDebug == null)
            {
                return true;
            }

            if (column == pointToDebug.Value.X && row == pointToDebug.Value.Y)
            {
                // Breaks into an attached debugger at the chosen pixel in every pass, then lets
                // the normal code run for it.
                System.Diagnostics.Debugger.Break();
                return true;
            }

            return false;
        }
    }
}

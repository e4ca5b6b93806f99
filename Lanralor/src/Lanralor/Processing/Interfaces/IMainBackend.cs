/*
 * Declares the contracts that tie together the main window, the palette editor and batch
 * generation. Backends and orchestrators hold references to one another through these members and
 * share a FluonApplicationState, so a palette backend can reach the main orchestrator and a batch
 * backend can reach the main backend. Picture and point types come from System.Drawing and message
 * icons from Windows Forms, so implementers work with those types.
 */
namespace Lanralor.Processing.Interfaces
{
    using System.Drawing;
    using System.Windows.Forms;
    using Lanralor.Dependz;

    /// <summary>
    /// Backend of the main window; several members are short aliases of a longer-named member of
    /// the same type.
    /// </summary>
    public interface IMainBackend
    {
        /// <summary>
        /// Settable, unlike the busy and cancellation flags, which callers can only read.
        /// </summary>
        FluonEngine? FluonEngine { get; set; }
        bool FluonEngineCancellationPending { get; }
        bool FluonEngineIsBusy { get; }

        IMultipleFluonGenerationBackend? MFG { get; }
        IMultipleFluonGenerationBackend? MultipleFluonGeneration { get; }

        IPaletteOrchestrator? PaletteOrchestrator { get; }
        IPaletteBackend? PB { get; }

        IPaletteOrchestrator? PO { get; }

        IMainOrchestrator? MainOrchestrator { get; }
        IMainOrchestrator? MO { get; }

        FluonApplicationState? FAS { get; }
        FluonApplicationState? FluonApplicationState { get; }

        string? GetFluonConfigurationInfo();
        (string Info, int TotalSteps, double TotalStepsProgress) GetFluonMouseInfo(int column, int row);
        /// <summary>
        /// pointToDebug defaults to null, so callers may leave it out.
        /// </summary>
        void RecolorFluon(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize, Point? pointToDebug = null);
        void ReportFluonConfigurationInfo();
        void ReportFluonConfigurationNameAndChangedStatus();
        void StopFluonGeneration();
        void UpdateFluonMouseInfo(int column, int row);
        /// <summary>
        /// Takes a centre cell plus a forced stratum width and height, whereas the orchestrator's
        /// ZoomStratum takes a Point and no forced sizes.
        /// </summary>
        void ZoomStratum(int centerColumn, int centerRow, bool zoomIn, double zoomScale, double forceStratumWidth, double forceStratumHeight, RenderSizeMode? nonNftRenderSizeMode = null);
    }

    /// <summary>
    /// Front side of the main window, driving pictures, messages and generation requests.
    /// </summary>
    public interface IMainOrchestrator : IFluonEngineHost
    {
        /// <summary>
        /// The only non-nullable cross reference among these interfaces; the others may be null.
        /// </summary>
        IMainBackend MainBackend { get; }
        IPaletteBackend? PaletteBackend { get; }

        /// <summary>
        /// The kind of message is given as a Windows Forms tooltip icon.
        /// </summary>
        void ShowEphemeralMessage(string message, ToolTipIcon type);
        void HideEphemeralMessage();
        void ReportFluonConfigurationNameAndChangedStatus();
        /// <summary>
        /// The overloads differ only in whether a ProcessingProgress is supplied.
        /// </summary>
        void ReportFluonConfigurationNameAndChangedStatus(ProcessingProgress processingProgress);
        void ReportFluonConfigurationInfo(ProcessingProgress processingProgress);
        void ReportMouseInfo(ProcessingProgress processingProgress);
        void ClearPictures();
        /// <summary>
        /// The configuration may be null by signature. Each output option is a separate flag, so
        /// callers must pass all of them in this order.
        /// </summary>
        void GenerateFluon(IFluonConfiguration? fluonConfiguration, RenderSizeMode? nonNftRenderSizeMode, bool lossyNonNftMasterImage, bool generateCoverAndGalleryAndThumbnail, bool generateMosaics, bool generateAnimation, bool reduceAnimationFrames, bool packAnimations, bool packXQAnimation, bool createNft, bool lightNft, bool clearPicture, Point? pointToDebug);
        void RecolorFluon(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize, Point? pointToDebug = null);
        /// <summary>
        /// Either picture may be null.
        /// </summary>
        void ReplacePictures(Image? fluonImage, Image? paletteImage);
        void ZoomStratum(Point pointToCenter, bool zoomIn, double zoomScale, RenderSizeMode? nonNftRenderSizeMode);
    }

    /// <summary>
    /// Runs a batch of generations one step at a time through the main backend.
    /// </summary>
    public interface IMultipleFluonGenerationBackend
    {
        /// <summary>
        /// Settable, so the backend can be attached after construction.
        /// </summary>
        IMainBackend? MainBackend { get; set; }

        void GenerateMultipleFluons(RenderSizeMode renderSizeMode, string fileNameFilter, bool lightNft);
        void GenerateNextInMultipleFluon();
        /// <summary>
        /// Progress comes back as a string.
        /// </summary>
        string GetProgress();
    }

    /// <summary>
    /// Palette editor backend; mouseInflection arguments are positions along the palette image.
    /// </summary>
    public interface IPaletteBackend
    {
        IMainOrchestrator? MainOrchestrator { get; }
        IMainOrchestrator? MO { get; }
        int SelectedMarkIndex { get; }
        IPaletteOrchestrator? PaletteOrchestrator { get; }
        IPaletteOrchestrator? PO { get; }

        FluonApplicationState? FAS { get; }
        FluonApplicationState? FluonApplicationState { get; }

        int AddGradientMark(int mouseInflection);
        void ClearSelectedMarkIndex(bool repaint);
        bool CopyPaletteGradientMarksToClipboard(bool reverseMarks);
        void DeleteGradientMark(int mouseInflection);
        /// <summary>
        /// A drag spans SelectMark with startDraggingMark, DragMarkOver and StopDraggingMark; all
        /// three take the same position, and the last two also take a GradientPaletteMarkMoveMode.
        /// </summary>
        bool DragMarkOver(int mouseInflection, GradientPaletteMarkMoveMode markMoveMode);
        void DrawGradientMarks(bool refreshPaletteImage, int emphasizeMarkIndex = -1);
        IGradientPaletteMarkList GetFluonConfigurationManualGradientMarks();
        IGradientPaletteMarkList GetFluonPaletteMarks(bool reverse = false);
        IGradientPaletteMark GetManualPaletteMark(int markIndex);
        /// <summary>
        /// Each Modify method takes recolor and useFullPaletteSize, so a single call can both edit
        /// and request a recolour.
        /// </summary>
        bool ModifyHslSelectedMark(ColorManagement.HslComponentName hslComponentName, int newValue, bool recolor, bool useFullPaletteSize);
        bool ModifyHueLeftOfSelectedMark(int newValue, bool recolor, bool useFullPaletteSize);
        bool ModifyHueRightOfSelectedMark(int newValue, bool recolor, bool useFullPaletteSize);
        bool ModifyReducedColorOffset(double newValue, bool recolor, bool useFullPaletteSize);
        void RecolorFluon(bool useFullPaletteSize);
        int SelectMark(int mouseInflection, bool startDraggingMark);
        void StopDraggingMark(int mouseInflection, GradientPaletteMarkMoveMode markMoveMode);
        void SwitchManualPalette(bool useManual, bool copyFromScriptPalette, bool integrateKaleidoscope, bool recolor, bool useFullPaletteSize);
        void UpdatePaletteMouseInfo(int column);
    }

    /// <summary>
    /// Palette editor front side that holds the palette image and its drawing surface.
    /// </summary>
    public interface IPaletteOrchestrator
    {
        IMainOrchestrator? MainOrchestrator { get; }
        IPaletteBackend? PaletteBackend { get; }

        FluonApplicationState? FluonApplicationState { get; }

        /// <summary>
        /// Callers can test this before reading the width and height.
        /// </summary>
        bool HasPaletteImage { get; }
        int PaletteImageWidth { get; }
        int PaletteImageHeight { get; }

        void FluonConfigurationChanged(IFluonConfiguration fluonConfiguration);
        void UpdateFluonMouseInfo(int emphasizeMarkIndex, double paletteColorScalar);
        void UpdatePaletteMouseInfo(int column);

        /// <summary>
        /// Accepts null.
        /// </summary>
        void ReplacePaletteImage(Image? paletteImage);
        /// <summary>
        /// The result may be null, so callers check it before drawing.
        /// </summary>
        Graphics? CreateGraphicsFromPaletteImage();
        void RefreshPaletteImage();
        void ShowDragging();
        void HideDragging();
    }
}

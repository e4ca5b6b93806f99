/*
 * Tests the "Multiple small images" mode. One test drives the real main window through a timer
 * that moves through phases, recording the active configuration with its batch progress and every
 * exception the window shows. The other calls the backend directly on an empty folder, using a
 * stub orchestrator that keeps the last message and fails the test if a generation is started.
 */
using System.Drawing;
using System.Windows.Forms;
using Got.Libraries.Instrumentation;
using Lanralor.Backends;
using Lanralor.Dependz;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Tests;

public class MultipleFluonsTests
{
    /// <summary>
    /// Runs the real main window on its own UI thread on the first of four configurations that sit
    /// beside a file of another kind, picks the "Multiple small images" mode and clicks Generate.
    /// The third file fails to load: that is shown and ends the batch, and a later generation (as
    /// a live edit starts it) does not take the rest of it up. The same holds for a folder whose
    /// first file fails to load: nothing of it is generated.
    /// </summary>
    [Fact]
    public void MultipleSmallImagesGeneratesEachConfigurationOfTheFolderAndEnds()
    {
        // The top folder holds A, B and D, which are valid, plus C, which cannot be parsed, and a
        // text file that the configuration search pattern skips. BrokenFirst holds E, which is
        // broken and sorts first, then the valid F and Z.
        var folder = Fake.TempFolder();
        var autoSaveFolder = Path.Combine(folder, "AutoSave");
        foreach (var name in new[] { "A", "B", "D" })
        {
            FluonConfiguration.GetNewFilledToCapacity("", "", "", "").Save(Path.Combine(folder, name + FluonConfiguration.FileNameExt));
        }
        File.WriteAllText(Path.Combine(folder, "C" + FluonConfiguration.FileNameExt), "not a configuration");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a configuration");
        var brokenFirstFolder = Directory.CreateDirectory(Path.Combine(folder, "BrokenFirst")).FullName;
        File.WriteAllText(Path.Combine(brokenFirstFolder, "E" + FluonConfiguration.FileNameExt), "not a configuration");
        foreach (var name in new[] { "F", "Z" })
        {
            FluonConfiguration.GetNewFilledToCapacity("", "", "", "").Save(Path.Combine(brokenFirstFolder, name + FluonConfiguration.FileNameExt));
        }
        // A small render width of 100 keeps each generation fast. The autosave folder sits inside
        // the temp folder, so the final delete removes every output.
        var appConfiguration = new AppConfiguration { FileName = Path.GetTempFileName(), GenartAutoSaveFolder = autoSaveFolder, SmallRenderWidth = "100" };
        Exception? failure = null;
        var shown = new List<Exception>();
        var lastConfigurationFileNames = new List<string>();
        var thread = new Thread(() =>
        {
            // An unhandled exception on the UI thread ends the message loop and fails the test.
            // Exceptions that the window shows are only collected and counted at the end.
            ThreadExceptionEventHandler onThreadException = (sender, e) => { failure = e.Exception; Application.ExitThread(); };
            ExceptionManager.ShowExceptionDelegate onException = (message, exception, allowCancelThrow) => { shown.Add(exception); return false; };
            Application.ThreadException += onThreadException;
            ExceptionManager.ShowExceptionEvent += onException;
            try
            {
                using var form = new MainForm(appConfiguration, Path.Combine(folder, "A" + FluonConfiguration.FileNameExt));
                var idleTicks = 0;
                var phase = 0;
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                // Records the configuration file name with the batch progress, such as "B.flc 3 /
                // 4".
                void RecordActiveConfiguration() => lastConfigurationFileNames.Add(Path.GetFileName(form.FAS.FluonConfiguration.FileName) + " " + form.MB.MFG!.GetProgress());
                form.Shown += (sender, e) =>
                {
                    var controls = AllControls(form).ToList();
                    // The window has exactly one combo box, the generation mode selector, and
                    // exactly one Generate button.
                    controls.OfType<ComboBox>().Single().SelectedValue = FluonGenerationMode.MultipleSmallImages;
                    controls.OfType<Button>().Single(x => x.Text == "&Generate").PerformClick();
                    timer.Start();
                };
                // Once idle for a second, the batch has ended: no further generation started.
                timer.Tick += (sender, e) =>
                {
                    // Any busy tick resets the count, so the window must stay idle for five 200 ms
                    // ticks, one second in all.
                    idleTicks = form.FluonEngineIsBusy ? 0 : idleTicks + 1;
                    if (idleTicks < 5)
                    {
                        return;
                    }
                    idleTicks = 0;
                    // Phases 0 and 2 start a plain generation, as a live edit would, to show that
                    // an ended batch is not resumed. Phase 1 records the state and starts a batch
                    // on BrokenFirst. Every later phase stops the timer and closes the window.
                    switch (phase++)
                    {
                        case 0:
                        case 2:
                            form.GenerateFluon(null, null, false, false, false, false, false, false, false, false, false, false, null);
                            break;
                        case 1:
                            RecordActiveConfiguration();
                            // Making Z current points the next batch at BrokenFirst, whose first
                            // file E fails to load.
                            form.FAS.FluonConfiguration = FluonConfigurationExtensions.LoadFluonConfiguration(Path.Combine(brokenFirstFolder, "Z" + FluonConfiguration.FileNameExt));
                            try
                            {
                                AllControls(form).OfType<Button>().Single(x => x.Text == "&Generate").PerformClick();
                            }
                            catch (Exception exc)
                            {
                                // Where Program.Main's handler takes a real click's exception.
                                ExceptionManager.Show(null, exc);
                            }
                            break;
                        default:
                            timer.Stop();
                            RecordActiveConfiguration();
                            // Closing the form ends Application.Run, so the thread can finish and
                            // Join returns.
                            form.Close();
                            break;
                    }
                };
                Application.Run(form);
            }
            catch (Exception exc)
            {
                // Catches failures outside the handlers, such as one from the MainForm
                // constructor.
                failure = exc;
            }
            finally
            {
                Application.ThreadException -= onThreadException;
                ExceptionManager.ShowExceptionEvent -= onException;
            }
        });
        // Windows Forms needs an STA thread. A background thread cannot keep the test process
        // alive if the window hangs.
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();

        // A batch that never ends fails the test here after two minutes instead of blocking the
        // run.
        Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The batch did not end.");
        Assert.Null(failure);
        // Exactly two shown exceptions: one for C in the first batch and one for E in the second.
        Assert.Equal(2, shown.Count);
        // "B.flc 3 / 4": the batch stopped at its third file, C, so B is still current and D is
        // never loaded. "Z.flc 1 / 3": the second batch stopped at its first file, E.
        Assert.Equal(new[] { "B.flc 3 / 4", "Z.flc 1 / 3" }, lastConfigurationFileNames);
        // Only A, B and the loaded Z have genart folders. D and F never produced one.
        Assert.Equal(new[] { "A", "B", "Z" }, Directory.GetDirectories(Path.Combine(autoSaveFolder, "Genarts")).Select(Path.GetFileName).OrderBy(x => x));
        Assert.True(File.Exists(Path.Combine(autoSaveFolder, "Genarts", "B", "Image", "B", "Master - B.png")));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void EmptyFolderEndsAtOnceWithAMessage()
    {
        // No window is involved. The stub orchestrator records the message and throws if anything
        // tries to generate.
        var orchestrator = new MessageOrchestrator();
        var backend = new MultipleFluonGenerationBackend { MainBackend = new MainBackend(orchestrator, new FluonApplicationState(new AppConfiguration(), new ProcessingProgress(null), orchestrator)) };
        var folder = Fake.TempFolder();

        // The folder is empty, so the search pattern matches nothing.
        backend.GenerateMultipleFluons(RenderSizeMode.Small, Path.Combine(folder, FluonConfiguration.SearchPattern), false);

        Assert.Equal(ToolTipIcon.Warning, orchestrator.MessageType);
        Assert.Contains(folder, orchestrator.Message);
        // An empty batch reports zero of zero.
        Assert.Equal("0 / 0", backend.GetProgress());
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Flattens the control tree depth first, each parent ahead of its children, so nested buttons
    /// and combo boxes are found.
    /// </summary>
    private static IEnumerable<Control> AllControls(Control parent)
        => parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

    /// <summary>
    /// Keeps the last message; generating is a failure of the test.
    /// </summary>
    private class MessageOrchestrator : IMainOrchestrator, IFluonApplicationStateNotifications
    {
        /// <summary>
        /// Both fields stay null until ShowEphemeralMessage is called, and each call overwrites
        /// them.
        /// </summary>
        public string? Message;
        public ToolTipIcon? MessageType;
        /// <summary>
        /// Throws so that any use of the main backend through this stub fails the test.
        /// </summary>
        public IMainBackend MainBackend => throw new NotSupportedException();
        public IPaletteBackend? PaletteBackend => null;
        public bool FluonEngineIsBusy => false;
        public bool FluonEngineCancellationPending => false;
        public void ShowEphemeralMessage(string message, ToolTipIcon type) => (Message, MessageType) = (message, type);
        public void HideEphemeralMessage() { }
        public void ReportFluonConfigurationNameAndChangedStatus() { }
        public void ReportFluonConfigurationNameAndChangedStatus(ProcessingProgress processingProgress) { }
        public void ReportFluonConfigurationInfo(ProcessingProgress processingProgress) { }
        public void ReportMouseInfo(ProcessingProgress processingProgress) { }
        public void ClearPictures() { }
        /// <summary>
        /// Throws, so a batch that reaches generation despite having no files fails the test.
        /// </summary>
        public void GenerateFluon(IFluonConfiguration? fluonConfiguration, RenderSizeMode? nonNftRenderSizeMode, bool lossyNonNftMasterImage, bool generateCoverAndGalleryAndThumbnail, bool generateMosaics, bool generateAnimation, bool reduceAnimationFrames, bool packAnimations, bool packXQAnimation, bool createNft, bool lightNft, bool clearPicture, Point? pointToDebug) => throw new InvalidOperationException("Nothing to generate.");
        public void RecolorFluon(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize, Point? pointToDebug = null) { }
        public void ReplacePictures(Image? fluonImage, Image? paletteImage) { }
        public void ZoomStratum(Point pointToCenter, bool zoomIn, double zoomScale, RenderSizeMode? nonNftRenderSizeMode) { }
        public void FluonGenerationCompleted(FluonResult fluonResult, Exception exception) { }
        public void FluonConfigurationChanged(IFluonConfiguration fluonConfiguration) { }
    }
}

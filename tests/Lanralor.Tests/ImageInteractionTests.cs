using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Got.Libraries;
using Got.Libraries.Instrumentation;
using Lanralor.Processing;

namespace Lanralor.Tests;

/// <summary>
/// Mono's Windows Forms posts every BackgroundWorker completion to one control, made on the first
/// thread that uses its synchronization context. Each test runs its window on a thread of its own
/// that ends, which would leave the later engines of the run never completing; so, as the tests
/// load, a thread that lives as long as they do makes that control and pumps its messages.
/// </summary>
internal static class WindowsFormsPump
{
    [ModuleInitializer]
    internal static void Start()
    {
        using var ready = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ready.Set();
            Application.Run();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        ready.Wait();
    }
}

/// <summary>
/// Runs the real main window on its own UI thread: its new configuration, changed first by
/// prepare, is generated as a small image, and check runs on the UI thread once it is shown.
/// </summary>
internal static class MainFormSession
{
    public static void Run(Action<FluonConfiguration> prepare, Action<MainForm> check)
    {
        Exception? failure = null;
        var thread = new Thread(() =>
        {
            ExceptionManager.ShowExceptionDelegate onException = (message, exception, allowCancelThrow) =>
            {
                failure ??= exception;
                Application.ExitThread();
                return false;
            };
            ExceptionManager.ShowExceptionEvent += onException;
            try
            {
                using var form = new MainForm(new AppConfiguration { FileName = Path.GetTempFileName() }, null);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                FluonConfiguration? original = null;
                form.Shown += (sender, e) =>
                {
                    try
                    {
                        original = (FluonConfiguration)form.FAS.FluonConfiguration.Clone();
                        prepare(form.FAS.FluonConfiguration);
                        form.GenerateFluon(null, RenderSizeMode.Small, false, false, false, false, false, false, false, false, false, true, null);
                        timer.Start();
                    }
                    catch (Exception exc)
                    {
                        failure = exc;
                        form.Close();
                    }
                };
                timer.Tick += (sender, e) =>
                {
                    if (form.FluonEngineIsBusy || form.FAS.FluonResult == null)
                    {
                        return;
                    }

                    timer.Stop();
                    try
                    {
                        check(form);
                    }
                    catch (Exception exc)
                    {
                        failure = exc;
                    }
                    // Closing asks about unsaved edits, so the configuration is first put back.
                    form.FAS.FluonConfiguration = original!;
                    form.Close();
                };
                Application.Run(form);
            }
            catch (Exception exc)
            {
                failure ??= exc;
            }
            finally
            {
                ExceptionManager.ShowExceptionEvent -= onException;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();

        Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The main window did not end.");
        if (failure != null)
        {
            ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}

public class ImageInteractionTests
{
    private const double OriginX = 0.5;
    private const double OriginY = -0.25;
    private const double StratumWidth = 3.84;

    private static void PrepareStratum(FluonConfiguration fc, double stratumHeight)
    {
        fc.DomainOrigin = new Mdn(new[] { OriginX, OriginY, 0.0 });
        fc.StratumWidth = StratumWidth;
        fc.StratumHeight = stratumHeight;
    }

    /// <summary>
    /// The domain at the centre of a pixel: the stratum spans the render around the origin, and
    /// rows run downward while Y runs upward.
    /// </summary>
    private static (double X, double Y) DomainAt(FluonFrame frame, int column, int row)
    {
        var stratumHeight = StratumWidth * frame.RenderHeight / frame.RenderWidth;
        return (OriginX + (column + 0.5) * StratumWidth / frame.RenderWidth - StratumWidth / 2, OriginY + stratumHeight / 2 - (row + 0.5) * stratumHeight / frame.RenderHeight);
    }

    private static string Line(string info, string name) => info.Split('\n').Single(x => x.StartsWith(name + ": ")).Substring(name.Length + 2);

    /// <summary>
    /// A selection (zoom in with forced sizes, as the cropping backend asks) and a zoom-out click
    /// (by a factor, through the window) both move the origin to the pixel's domain. The stratum
    /// height, when the configuration has one, follows the forced or scaled size; otherwise it
    /// stays 0 and follows the aspect ratio. A new render starts.
    /// </summary>
    [Theory]
    [InlineData(true, 0.0, 0.96, 0.0)]
    [InlineData(true, 2.16, 0.96, 0.54)]
    [InlineData(false, 0.0, 7.68, 0.0)]
    [InlineData(false, 2.16, 7.68, 4.32)]
    public void ZoomMovesTheOriginToThePixelAndResizesTheStratum(bool zoomInWithSelection, double stratumHeight, double expectedStratumWidth, double expectedStratumHeight)
    {
        MainFormSession.Run(fc => PrepareStratum(fc, stratumHeight), form =>
        {
            var frame = form.FAS.FluonResult!.FluonFrame;
            var (x, y) = DomainAt(frame, 100, 50);

            if (zoomInWithSelection)
            {
                form.MB.ZoomStratum(100, 50, true, 1.0, 0.96, 0.54);
            }
            else
            {
                form.ZoomStratum(new Point(100, 50), false, 2.0, RenderSizeMode.Small);
            }

            var fc = form.FAS.FluonConfiguration;
            Assert.Equal(x, fc.DomainOrigin[0], 1e-9);
            Assert.Equal(y, fc.DomainOrigin[1], 1e-9);
            Assert.Equal((expectedStratumWidth, expectedStratumHeight), (Math.Round(fc.StratumWidth, 9), Math.Round(fc.StratumHeight, 9)));
            Assert.True(form.FluonEngineIsBusy, "No new render started.");
        });
    }

    /// <summary>
    /// The default Palette generator reduces each pixel to its domain X, so the info of each
    /// pixel holds its own domain and the reduced value stored for that very pixel. Leaving the
    /// fluon clears the info.
    /// </summary>
    [Fact]
    public void MouseInfoShowsTheValuesOfEachPixel()
    {
        MainFormSession.Run(fc => PrepareStratum(fc, 0.0), form =>
        {
            var frame = form.FAS.FluonResult!.FluonFrame;
            foreach (var (column, row) in new[] { (10, 20), (300, 150) })
            {
                var (info, _, _) = form.MB.GetFluonMouseInfo(column, row);
                var (x, y) = DomainAt(frame, column, row);

                var domain = Line(info, "Domain").Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal($"{column}, {row}", Line(info, "Pixel"));
                Assert.Equal(x, domain[0], 1e-9);
                Assert.Equal(y, domain[1], 1e-9);
                Assert.Equal(x, double.Parse(Line(info, "Reduced MDN"), CultureInfo.InvariantCulture), 1e-5);
            }
            Assert.Equal("", form.MB.GetFluonMouseInfo(frame.RenderWidth, 0).Info);

            form.MB.UpdateFluonMouseInfo(10, 20);
            var fluonPicture = form.Controls.OfType<Panel>().SelectMany(x => x.Controls.OfType<PictureBox>()).Single();
            typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(fluonPicture, new object[] { EventArgs.Empty });
            Assert.Equal("", form.FAS.ProcessingProgress.MouseInfoProgress);
        });
    }
}

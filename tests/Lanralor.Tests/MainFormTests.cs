using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Got.Libraries.Instrumentation;
using Lanralor.Processing;

namespace Lanralor.Tests;

public class MainFormTests
{
    /// <summary>
    /// Runs the real main window on its own UI thread, generates a small image of the new
    /// configuration through the orchestrator and reads the result once the engine is done.
    /// </summary>
    [Fact]
    public void MainFormGeneratesAndShowsTheSmallImageOfTheDefaultConfiguration()
    {
        var appConfiguration = new AppConfiguration { FileName = Path.GetTempFileName() };
        Exception? failure = null;
        int? imageWidth = null, resultWidth = null, colorCount = null;
        var thread = new Thread(() =>
        {
            ExceptionManager.ShowExceptionDelegate onException = (message, exception, allowCancelThrow) =>
            {
                failure = exception;
                Application.ExitThread();
                return false;
            };
            ExceptionManager.ShowExceptionEvent += onException;
            try
            {
                using var form = new MainForm(appConfiguration, null);
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                form.Shown += (sender, e) =>
                {
                    try
                    {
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
                    var fluonResult = form.FAS.FluonResult;
                    if (form.FluonEngineIsBusy || fluonResult == null)
                    {
                        return;
                    }

                    timer.Stop();
                    var image = (Bitmap)fluonResult.ImageToDisplay!;
                    imageWidth = image.Width;
                    resultWidth = fluonResult.RenderWidth;
                    var colors = new HashSet<int>();
                    for (var y = 0; y < image.Height; y++)
                    {
                        for (var x = 0; x < image.Width; x++)
                        {
                            colors.Add(image.GetPixel(x, y).ToArgb());
                        }
                    }
                    colorCount = colors.Count;
                    form.Close();
                };
                Application.Run(form);
            }
            catch (Exception exc)
            {
                failure = exc;
            }
            finally
            {
                ExceptionManager.ShowExceptionEvent -= onException;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();

        Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The generation did not end.");
        Assert.Null(failure);
        Assert.Equal(appConfiguration.SmallRenderWidthInt, resultWidth);
        Assert.Equal(appConfiguration.SmallRenderWidthInt, imageWidth);
        Assert.True(colorCount > 1, "The image is one colour.");
    }
}

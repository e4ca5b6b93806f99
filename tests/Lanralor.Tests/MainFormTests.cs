using System.Drawing;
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
        int? imageWidth = null, resultWidth = null, smallWidth = null, colorCount = null;
        MainFormSession.Run(_ => { }, form =>
        {
            var fluonResult = form.FAS.FluonResult;
            var image = (Bitmap)fluonResult.ImageToDisplay!;
            imageWidth = image.Width;
            resultWidth = fluonResult.RenderWidth;
            smallWidth = form.FAS.AppConfiguration.SmallRenderWidthInt;
            var colors = new HashSet<int>();
            for (var y = 0; y < image.Height; y++)
            {
                for (var x = 0; x < image.Width; x++)
                {
                    colors.Add(image.GetPixel(x, y).ToArgb());
                }
            }
            colorCount = colors.Count;
        });

        Assert.Equal(smallWidth, resultWidth);
        Assert.Equal(smallWidth, imageWidth);
        Assert.True(colorCount > 1, "The image is one colour.");
    }
}

using System.Security.Cryptography;
using Got.Libraries;
using Lanralor.Dependz;
using Lanralor.Processing;

namespace Lanralor.Tests;

public class AnimationTests
{
    /// <summary>
    /// A small two-segment animation of the default configuration through the engine, with the
    /// deployed TranslateParameter driver moving the origin in each segment and the shipped
    /// packer template, packing off: the frames and their configurations are written and the
    /// batch too, without being run.
    /// </summary>
    [Theory]
    [InlineData(false, 80)]
    [InlineData(true, 5)]
    public void AnimationWritesEveryFrameWithItsConfigurationAndThePackingBatch(bool reduceAnimationFrames, int expectedFrameCount)
    {
        var fc = FluonConfiguration.GetNewFilledToCapacity("Project", "Author", "", "");
        Animate(fc.AnimationSegments[0], 60, 0.0, 1.0);
        Animate(fc.AnimationSegments[1], 20, 1.0, 3.0);
        var autoSaveFolder = Fake.TempFolder();
        var host = new NoEngineHost();
        var template = ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates.AnimationPackerBatchTemplate.bat");
        using var engine = new FluonEngine(host, FluonContextManager.GetContext(fc, true, true), 16, new List<int>(), new List<int>(), 0, 0, 0, 0, new List<int>(), false, false, true, reduceAnimationFrames, false, false,
            new Processing.ImageProcessing.SignatureWriterConfiguration(), "Wave.flc", autoSaveFolder, "", "", false, "", "ffmpeg", "", template, false, false, "", "", "", "", "", "", "", new ProcessingProgress(null), new FluonGenerationLog(), null);

        engine.StartFluonGeneration();

        Assert.True(host.Completed.WaitOne(120000));
        Assert.Null(host.Exception);
        var animationFolder = Path.Combine(autoSaveFolder, "Genarts", "Wave", "Animation");
        var frames = Directory.GetFiles(Path.Combine(animationFolder, "Frames")).OrderBy(x => x).ToList();
        Assert.Equal(expectedFrameCount, frames.Count);
        Assert.Equal(expectedFrameCount, Directory.GetFiles(Path.Combine(animationFolder, "FrameConfigurations")).Length);
        using var md5 = MD5.Create();
        Assert.NotEqual(md5.ComputeHash(File.ReadAllBytes(frames[0])), md5.ComputeHash(File.ReadAllBytes(frames[^1])));
        // The second segment goes on from where the first one ended.
        Assert.Equal(0.0, OriginX(animationFolder, 0), 12);
        Assert.Equal(3.0, OriginX(animationFolder, expectedFrameCount - 1), 12);
        var batch = File.ReadAllText(Path.Combine(animationFolder, "Packer.bat"));
        Assert.Contains($"\"ffmpeg\" -y  -i \"{Path.Combine(animationFolder, "Frames")}\\Frame%%05d.png\"", batch);
        Directory.Delete(autoSaveFolder, true);
    }

    /// <summary>
    /// The engine hands a driver a copy of the segment's start configuration and the frame's own,
    /// which alone is rendered.
    /// </summary>
    [Fact]
    public void DeployedDriverMovesTheFrameConfiguration()
    {
        var fcSegment = FluonConfiguration.GetNewFilledToCapacity("Project", "Author", "", "");
        var fcFrame = fcSegment.Clone();
        var driver = ScriptManager.Get<IAnimationDriver>(DeployedScriptsLib.GetAnimationDriverFilePath("TranslateOriginAlongUnrenderedAxes"));

        driver.AffectFluonConfigurationOfFrame(null!, fcSegment, fcFrame, new AnimationThreadConfiguration { TargetValueEnd = 2.0 }, new Dependz.Contexts.AnimationFrameContext(3, 2, 4, 3));

        Assert.Equal(2.0, fcFrame.DomainOrigin[2], 12);
    }

    private static void Animate(IAnimationSegmentConfiguration segment, int frameCount, double beginning, double end)
    {
        segment.FrameCount = frameCount;
        segment.Threads[0].AnimationDriverName = "TranslateParameter";
        segment.Threads[0].AnimatedParameter = AnimatedConfigurationParameter.DomainOrigin_X;
        segment.Threads[0].TargetValueBeginning = beginning;
        segment.Threads[0].TargetValueEnd = end;
    }

    private static double OriginX(string animationFolder, int globalFrameIndex)
        => FluonConfiguration.Load(Path.Combine(animationFolder, "FrameConfigurations", $"Frame{globalFrameIndex:00000}.flc")).DomainOrigin[0];
}

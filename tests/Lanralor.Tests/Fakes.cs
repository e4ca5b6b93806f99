using Lanralor.Dependz;
using Lanralor.Dependz.AnimationDrivers;
using Lanralor.Dependz.Color;
using Lanralor.Dependz.Configuration;
using Lanralor.Processing;
using Lanralor.Processing.Interfaces;

namespace Lanralor.Tests;

/// <summary>
/// Scripts that stand in for the deployed ones: the reducer passes its input through, the
/// extractor turns the reduced color into a gray of that lightness.
/// </summary>
public class PassThroughColorReducer : ColorReducer<DummyScriptConfiguration>
{
    /// <summary>
    /// Declares that inputs above 1 are accepted; ReduceToUnitary then returns them untouched, so
    /// 2.5 stays 2.5.
    /// </summary>
    public override bool SupportsSupraunitaryInputValues => true;

    public override double ReduceToUnitary(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, IColorReducerConfiguration crp, double x) => x;
}

public class GrayColorExtractor : ColorExtractor<DummyScriptConfiguration>
{
    /// <summary>
    /// The same a.Main fills red, green and blue and is also passed as the second argument, so 0.25
    /// yields an equal-channel gray of 0.25.
    /// </summary>
    public override ExtractedColor Extract(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a)
        => new ExtractedColor(PixelRgbColor.FromRgbScalar(a.Main, a.Main, a.Main), a.Main, -1);
}

/// <summary>
/// Reduces each pixel to its stratum X, so the image is a horizontal gradient.
/// </summary>
public class StratumXFluonGenerator : FluonGenerator<DummyScriptConfiguration>
{
    /// <summary>
    /// The determinant is the pixel's stratum X, not its domain, so the value grows from left to
    /// right across the render.
    /// </summary>
    public override IGeneratedCodomainContext Compute(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Got.Libraries.Mdn domain)
        => new Lanralor.Dependz.Contexts.GeneratedCodomainContextForReducedMdn(domain, new ColorDeterminant(px.StratumX), 1, true);
}

public class IdleMdnReducer : MdnReducer<DummyScriptConfiguration>
{
    /// <summary>
    /// Returns the incoming determinant whatever the iteration values are, so the generator's
    /// stratum X reaches the color reducers unchanged.
    /// </summary>
    public override ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Got.Libraries.Mdn x, Got.Libraries.Mdn y, Got.Libraries.Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped) => a;
}

public class IdleAnimationDriver : TranslateScalar<DummyScriptConfiguration>
{
    /// <summary>
    /// Empty, so every animation frame renders the same configuration.
    /// </summary>
    protected override void SetScalar(IFluonContext fx, IFluonConfiguration fcFrame, IAnimationThreadConfiguration atc, double progress)
    {
    }
}

/// <summary>
/// Reports itself as never busy and never cancelling. The completion callback stores the result and
/// the exception before setting Completed, so a test that waits on Completed can then read both
/// fields.
/// </summary>
public class NoEngineHost : IFluonEngineHost
{
    /// <summary>
    /// Starts unset; only FluonGenerationCompleted sets it.
    /// </summary>
    public readonly ManualResetEvent Completed = new(false);
    public FluonResult? FluonResult;
    public Exception? Exception;
    public bool FluonEngineIsBusy => false;
    public bool FluonEngineCancellationPending => false;
    public void FluonGenerationCompleted(FluonResult fluonResult, Exception exception)
    {
        FluonResult = fluonResult;
        Exception = exception;
        Completed.Set();
    }
}

public static class Fake
{
    /// <summary>
    /// Each call builds fresh script instances, so no two contexts share a script object.
    /// </summary>
    public static FluonContext Context(FluonConfiguration fc) => new FluonContext(fc)
    {
        LowRangeColorReducer = new PassThroughColorReducer(),
        HighRangeColorReducer = new PassThroughColorReducer(),
        InfiniteRangeColorReducer = new PassThroughColorReducer(),
        ColorExtractor = new GrayColorExtractor(),
        FluonGenerator = new StratumXFluonGenerator(),
        MdnReducer = new IdleMdnReducer()
    };

    public static string TempFolder()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call gets a distinct folder
        // under a shared LanralorTests folder in the temp path.
        var folder = Path.Combine(Path.GetTempPath(), "LanralorTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}

/*
 * Holds progress texts for generation, step detail and recoloring, each with a flag that tells
 * whether it changed since it was last read, so a poller picks up only fresh texts. The
 * configuration name, the configuration info and the mouse info are stored and then pushed
 * straight to the main orchestrator, with this object passed along. ClearProgress empties every
 * text and marks the three polled ones as new.
 */
using Lanralor.Processing.Interfaces;

namespace Lanralor.Processing;
/// <summary>
/// Represents the progress of generating and coloring of a fluon
/// that should be reported to the user
/// </summary>
public class ProcessingProgress
{
    private readonly IMainOrchestrator MainOrchestrator;
    private string? GenerationProgress;
    /// <summary>
    /// Each IsNew flag is set when its text is written and reset when the matching Extract method
    /// returns that text.
    /// </summary>
    private bool IsNewGenerationProgress;
    private string? StepDetailProgress;
    private bool IsNewStepDetailProgress;
    private string? RecoloringProgress;
    private bool IsNewRecoloringProgress;

    public string? FluonConfigurationFileName { get; private set; }

    public string? FluonConfigurationInfo { get; private set; }

    public string? MouseInfoProgress { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <c>ProcessingProgress</c> class.
    /// </summary> 
    public ProcessingProgress(IMainOrchestrator mainOrchestrator)
    {
        MainOrchestrator = mainOrchestrator;
    }

    /// <summary>
    /// Clears the recorded reports.
    /// </summary>
    public void ClearProgress()
    {
        GenerationProgress = "";
        StepDetailProgress = "";
        RecoloringProgress = "";
        MouseInfoProgress = "";

        IsNewGenerationProgress = true;
        IsNewStepDetailProgress = true;
        IsNewRecoloringProgress = true;
    }

    /// <summary>
    /// Asks the orchestrator to report the name and changed status without storing any file name
    /// here.
    /// </summary>
    public void ReportFluonConfigurationNameAndChangedStatus()
    {
        MainOrchestrator.ReportFluonConfigurationNameAndChangedStatus();
    }

    public void ReportFluonConfigurationNameAndChangedStatus(string fluonConfigurationFileName)
    {
        FluonConfigurationFileName = fluonConfigurationFileName;
        // The file name is stored first, so FluonConfigurationFileName already holds it when this
        // object reaches the orchestrator.
        MainOrchestrator.ReportFluonConfigurationNameAndChangedStatus(this);
    }

    public void ReportFluonConfigurationInfo(string fluonConfigurationInfo)
    {
        FluonConfigurationInfo = fluonConfigurationInfo;
        MainOrchestrator.ReportFluonConfigurationInfo(this);
    }

    public void ReportMouseInfo(string progress)
    {
        MouseInfoProgress = progress;
        MainOrchestrator.ReportMouseInfo(this);
    }

    public void ReportGenerationProgress(string progress)
    {
        GenerationProgress = progress;
        IsNewGenerationProgress = true;
    }

    public void ReportStepDetailProgress(string progress)
    {
        StepDetailProgress = progress;
        IsNewStepDetailProgress = true;
    }

    /// <summary>
    /// An empty text still counts as new, so the next ExtractStepDetailProgress returns an empty
    /// string.
    /// </summary>
    public void ClearStepDetailProgress()
    {
        ReportStepDetailProgress("");
    }

    public void ReportRecoloringProgress(string progress)
    {
        RecoloringProgress = progress;
        IsNewRecoloringProgress = true;
    }

    /// <summary>
    /// Returns the latest text once after each report, then null until the next report. For
    /// example, reports "A" and then "B" before a read give "B" on the first read and null on the
    /// second.
    /// </summary>
    public string? ExtractGenerationProgress()
    {
        if (IsNewGenerationProgress)
        {
            IsNewGenerationProgress = false;
            return GenerationProgress;
        }

        return null;
    }

    public string? ExtractStepDetailProgress()
    {
        if (IsNewStepDetailProgress)
        {
            IsNewStepDetailProgress = false;
            return StepDetailProgress;
        }

        return null;
    }

    public string? ExtractRecoloringProgress()
    {
        if (IsNewRecoloringProgress)
        {
            IsNewRecoloringProgress = false;
            return RecoloringProgress;
        }

        return null;
    }
}

/*
 * Contract through which a host reports busy and cancellation state and receives a generation's
 * result or exception.
 */
namespace Lanralor.Processing.Interfaces
{
    using System;

    public interface IFluonEngineHost
    {
        bool FluonEngineIsBusy { get; }
        bool FluonEngineCancellationPending { get; }
        void FluonGenerationCompleted(FluonResult fluonResult, Exception exception);
    }
}

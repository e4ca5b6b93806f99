/*
 * Script that computes a pixel's codomain result from an Mdn domain value, with hooks for
 * validation and for global and per-frame state setup.
 */
using Got.Libraries;

namespace Lanralor.Dependz;

public interface IFluonGenerator: IScript {
    bool CallsDomainProjector { get; }
    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc);
    void InitializeFrameState(IFluonConfiguration fc);
    IGeneratedCodomainContext Compute(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn domain);
}

/*
 * Script that tests whether an iterated Mdn value has escaped and reports an escape measure
 * through the out parameter ev, with validation and state-setup hooks.
 */
using Got.Libraries;

namespace Lanralor.Dependz;

public interface IMdnEscaper: IScript {
    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc);
    void InitializeFrameState(IFluonConfiguration fc);
    bool HasEscaped(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double evp, int ri, out double ev);
}

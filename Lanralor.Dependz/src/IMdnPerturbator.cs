/*
 * Script that updates a ColorDeterminant from iteration values: Accumulate maps the current
 * determinant a to a new one, and Reduce does the same while also being told whether the iteration
 * escaped; it also has validation and global and per-frame state hooks.
 */
using Got.Libraries;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IMdnPerturbator: IScript {
    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc);
    void InitializeFrameState(IFluonConfiguration fc);
    ColorDeterminant Accumulate(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri);
    ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped);
}

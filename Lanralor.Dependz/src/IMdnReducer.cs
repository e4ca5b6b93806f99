/*
 * Script that reduces iterated Mdn values to a ColorDeterminant. It supplies a starting
 * accumulated value, can make its own escape decision from the iteration values, updates the
 * accumulated determinant through Accumulate, and produces a result through Reduce, which also
 * receives the escape outcome. It also reports whether it affects the support color determinant
 * and has validation and global and per-frame state hooks.
 */
using Got.Libraries;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IMdnReducer: IScript {
    bool AffectsSupportColorDeterminant { get; }
    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc);
    void InitializeFrameState(IFluonConfiguration fc);
    ColorDeterminant GetInitialAccumulatedReducedMdn();
    bool HasEscaped(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, int ri);
    ColorDeterminant Accumulate(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri);
    ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, Mdn x, Mdn y, Mdn yp, double ev, double evp, ColorDeterminant a, int ri, bool hasEscaped);
}

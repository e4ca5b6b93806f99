/*
 * Script that turns an accumulated ColorDeterminant into another for a pixel, reports whether it
 * affects the support color determinant, and has validation and state hooks.
 */
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IScalarReducer : IScript {
    bool AffectsSupportColorDeterminant { get; }
    void Validate(IFluonConfiguration fc);
    void InitializeGlobalState(IFluonConfiguration fc);
    void InitializeFrameState(IFluonConfiguration fc);
    ColorDeterminant Reduce(IFluonContext fx, IFluonConfiguration fc, IPixelContext px, ColorDeterminant a);
}

/*
 * Per-pixel generation result: the input domain, the reduced color determinant, the iterations
 * realized, the escape status and an error query.
 */
using Got.Libraries;
using Lanralor.Dependz.Color;

namespace Lanralor.Dependz;

public interface IGeneratedCodomainContext {
    public Mdn Domain { get; } //input, x+yi
    public ColorDeterminant ReducedMdn { get; } //output
    public int RealizedIterations { get; }
    public bool HasEscaped { get; }
    public bool GetHasError();
}

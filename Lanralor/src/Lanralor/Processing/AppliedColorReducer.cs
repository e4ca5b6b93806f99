/*
 * Byte-backed enumeration of four explicitly numbered options, Low through Boundary, valued zero
 * to three.
 */
namespace Lanralor.Processing
{
    public enum AppliedColorReducer : byte
    {
        Low = 0,
        High = 1,
        Infinite = 2,
        Boundary = 3,
    }
}

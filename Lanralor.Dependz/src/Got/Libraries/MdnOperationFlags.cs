/*
 * Bit flags for Mdn operation options; None means no option, and values combine with bitwise OR.
 */
namespace Got.Libraries;

[Flags]
public enum MdnOperationFlags: int {
    None = 0,
    FirstAngleMustBePositiveOnAtan = 1,
    ReduceBeforeSelectOperations = 2
}

/*
 * Enumeration of four mark move modes: Single, All, LeftAll and RightAll, numbered implicitly from
 * zero.
 */
namespace Lanralor.Processing
{
    public enum GradientPaletteMarkMoveMode
    {
        Single,
        All,
        LeftAll,
        RightAll,
    }
}

/*
 * Three size choices, Small, Medium and Large, numbered implicitly from zero to two.
 */
namespace Lanralor.Processing
{
    public enum RenderSizeMode
    {
        Small,
        Medium,
        Large,
    }
}

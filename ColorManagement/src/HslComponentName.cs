using ColorManagement.ColorModels;

namespace ColorManagement
{
    /// <summary>
    /// Name of hsl components
    /// </summary>
    public enum HslComponentName
    {
        /// <summary>
        /// The member order fixes the underlying values H = 0, S = 1, L = 2.
        /// </summary>
        H,
        S,
        L
    }
}

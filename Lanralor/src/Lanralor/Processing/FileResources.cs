using Got.Libraries;
using SixLabors.ImageSharp.Metadata.Profiles.Icc;

namespace Lanralor.Processing
{
    /// <summary>
    /// Resolves a color profile given as a file path or as one of the recognized names (srgb,
    /// adobe, eci, vs1, in any letter case), which stand for "{name}.icc" in the ColorProfiles
    /// folder beside the application.
    /// </summary>
    public static class FileResources
    {
        public const string ColorProfilesFolderName = "ColorProfiles";
        public const string ColorProfileFileExtension = ".icc";

        public static readonly string[] ColorProfileNames = { "srgb", "adobe", "eci", "vs1" };

        /// <summary>
        /// Null for an empty path or name, which means no profile.
        /// </summary>
        public static IccProfile? GetColorProfile(string? colorProfilePathOrName)
        {
            if (TextUtil.IsEmpty(colorProfilePathOrName))
            {
                return null;
            }

            return new IccProfile(File.ReadAllBytes(GetColorProfileFilePath(colorProfilePathOrName!)));
        }

        public static Uri GetColorProfileUri(string colorProfilePathOrName)
        {
            return new Uri(Path.GetFullPath(GetColorProfileFilePath(colorProfilePathOrName)));
        }

        private static string GetColorProfileFilePath(string colorProfilePathOrName)
        {
            var name = colorProfilePathOrName.Trim().ToLowerInvariant();
            if (ColorProfileNames.Contains(name))
            {
                return AssemblyUtil.GetAppFileName(ColorProfilesFolderName, name + ColorProfileFileExtension);
            }

            return colorProfilePathOrName;
        }
    }
}

using System;
using System.IO;
using System.Linq;

namespace Lanralor.Dependz
{
    /// <summary>
    /// The paths of the deployed scripts: the build copies them into the DeployedScripts folder
    /// beside the program, one subfolder per category, each script in a file of its name.
    /// </summary>
    public static class DeployedScriptsLib
    {
        public const string DeployedScriptsFolderName = "DeployedScripts";
        public const string ScriptFileExtension = ".cs";

        public const string AnimationDriversFolderName = "AnimationDrivers";
        public const string ColorExtractorsFolderName = "ColorExtractors";
        public const string ColorReducersFolderName = "ColorReducers";
        public const string DomainProjectorsFolderName = "DomainProjectors";
        public const string FluonGeneratorsFolderName = "FluonGenerators";
        public const string MdnEscapersFolderName = "MdnEscapers";
        public const string MdnPerturbatorsFolderName = "MdnPerturbators";
        public const string MdnReducersFolderName = "MdnReducers";
        public const string PalettesFolderName = "Palettes";
        public const string ScalarReducersFolderName = "ScalarReducers";
        public const string LibrariesFolderName = "Libraries";
        public const string AbstractsFolderName = "Abstracts";
        public const string ConfigurationFolderName = "Configuration";

        /// <summary>
        /// Found beside this library, which sits beside the program; this also holds under a host
        /// whose entry assembly is another program, such as a test runner.
        /// </summary>
        public static string DeployedScriptsFolder => Path.Combine(Path.GetDirectoryName(typeof(DeployedScriptsLib).Assembly.Location), DeployedScriptsFolderName);

        public static string GetAnimationDriverFilePath(string name) => GetDeployedScriptsFilePath(AnimationDriversFolderName, name, false);
        public static string GetColorExtractorFilePath(string name) => GetDeployedScriptsFilePath(ColorExtractorsFolderName, name, false);
        public static string GetColorReducerFilePath(string name) => GetDeployedScriptsFilePath(ColorReducersFolderName, name, false);
        public static string GetDomainProjectorFilePath(string name) => GetDeployedScriptsFilePath(DomainProjectorsFolderName, name, false);
        public static string GetFluonGeneratorFilePath(string name) => GetDeployedScriptsFilePath(FluonGeneratorsFolderName, name, false);
        public static string GetMdnEscaperFilePath(string name) => GetDeployedScriptsFilePath(MdnEscapersFolderName, name, false);
        public static string GetMdnPerturbatorFilePath(string name) => GetDeployedScriptsFilePath(MdnPerturbatorsFolderName, name, false);
        public static string GetMdnReducerFilePath(string name) => GetDeployedScriptsFilePath(MdnReducersFolderName, name, false);
        public static string GetPaletteFilePath(string name) => GetDeployedScriptsFilePath(PalettesFolderName, name, false);
        public static string GetScalarReducerFilePath(string name) => GetDeployedScriptsFilePath(ScalarReducersFolderName, name, false);

        /// <summary>
        /// The file of a "// #lib" directive.
        /// </summary>
        public static string GetLibraryFilePath(string name) => GetDeployedScriptsFilePath(LibrariesFolderName, name, false);

        /// <summary>
        /// The file of a "// #abs" directive; the abstract scripts sit in a subfolder named after
        /// the category of the scripts that derive from them.
        /// </summary>
        public static string GetAbstractsFilePath(string name) => GetDeployedScriptsFilePath(AbstractsFolderName, name, true);

        /// <summary>
        /// The file of a "// #cfg" directive; the configurations sit in a subfolder named after
        /// the category of the scripts that use them.
        /// </summary>
        public static string GetConfigurationFilePath(string name) => GetDeployedScriptsFilePath(ConfigurationFolderName, name, true);

        /// <summary>
        /// The file of a "// #script" directive: a path relative to the deployed scripts folder,
        /// such as "FluonGenerators/Mandelbrot".
        /// </summary>
        public static string GetDeployedScriptsFilePath(string filePath) => GetDeployedScriptsFilePath(null, filePath, false);

        /// <summary>
        /// The path of a script in a folder of the deployed scripts; without a file name, the
        /// path of the folder itself. The name is given without its extension. With
        /// includeSubfolders, a file missing from the folder is looked for in its subfolders.
        /// </summary>
        public static string GetDeployedScriptsFilePath(string? folder, string? file, bool includeSubfolders)
        {
            string folderPath = string.IsNullOrEmpty(folder) ? DeployedScriptsFolder : Path.Combine(DeployedScriptsFolder, folder);

            if (string.IsNullOrEmpty(file))
            {
                return folderPath;
            }

            string fileName = file!;
            if (!fileName.EndsWith(ScriptFileExtension, StringComparison.OrdinalIgnoreCase))
            {
                fileName += ScriptFileExtension;
            }

            string filePath = Path.Combine(folderPath, fileName);

            if (includeSubfolders && !File.Exists(filePath) && Directory.Exists(folderPath))
            {
                string? foundFilePath = Directory.GetFiles(folderPath, Path.GetFileName(fileName), SearchOption.AllDirectories).FirstOrDefault();
                if (foundFilePath != null)
                {
                    return foundFilePath;
                }
            }

            return filePath;
        }
    }
}

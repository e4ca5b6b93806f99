/*
 * Reads metadata from the process's entry assembly and builds file paths next to its executable,
 * under the user's roaming application data folder, or under the temp folder. Each metadata
 * property except Version goes through GetCustomAttribute. The path helpers build on Path or
 * Title.
 */
using System;
using System.Reflection;
using System.IO;

namespace Got.Libraries
{
    public static class AssemblyUtil
    {
        public static string Path => System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().ManifestModule.FullyQualifiedName);

        public static string Company => GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), "Company");

        public static string Copyright => GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), "Copyright");

        public static string Description => GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), "Description");

        public static string Title => GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), "Title");

        public static string Version => System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

        public static string GetCustomAttribute(Assembly assembly, string attrName)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            // An empty name is rejected the same way as a null one, also with
            // ArgumentNullException.
            if (attrName == null || attrName == "")
            {
                throw new ArgumentNullException(nameof(attrName));
            }

            object[] attributes = assembly.GetCustomAttributes(false);

            if (attributes == null || attributes.Length == 0)
            {
                return "";
            }

            foreach (object attr in attributes)
            {
                if (attr != null)
                {
                    // Attributes are matched by having a string property with this name, not by
                    // attribute class. For example, "Title" takes the first attribute in the
                    // returned order that exposes a string Title property.
                    PropertyInfo p = attr.GetType().GetProperty(attrName, typeof(string));

                    if (p != null)
                    {
                        object obj = p.GetValue(attr, null);
                        // The first matching attribute ends the search even when its value is
                        // null; later attributes are not tried.
                        if (obj == null)
                        {
                            return "";
                        }
                        return (string)obj;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// If fileName is rooted, Path.Combine ignores AssemblyUtil.Path and returns fileName
        /// unchanged.
        /// </summary>
        public static string GetAppFileName(string fileName) // Path + AppendFile 
        {
            return System.IO.Path.Combine(AssemblyUtil.Path, fileName);
        }

        public static string GetAppFileName(string subfolderName, string fileName) // Path + SubFolder + AppendFile 
        {
            return System.IO.Path.Combine(AssemblyUtil.Path, subfolderName, fileName);
        }

        public static string GetAppDataFileName(string fileName, string appName = null) // AppData + AppName + Append File
        {
            // A null or empty appName falls back to Title, so Title "Foo" gives
            // AppData\Foo\fileName. The folder is created here, so callers can write to the
            // returned path at once.
            string basePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), string.IsNullOrEmpty(appName) ? AssemblyUtil.Title : appName);
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            return System.IO.Path.Combine(basePath, fileName);
        }

        public static string GetTempAppFileName(string fileName, string appName = null) // Temp + AppName + Append File
        {
            // This works like GetAppDataFileName, but the base folder sits under the temp path
            // instead of AppData.
            string basePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), string.IsNullOrEmpty(appName) ? AssemblyUtil.Title : appName);
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }

            return System.IO.Path.Combine(basePath, fileName);
        }


    } // class

}

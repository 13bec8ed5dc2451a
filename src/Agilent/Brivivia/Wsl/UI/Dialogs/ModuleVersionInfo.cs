using System;

using Agilent.Brivivia.Wsl.Properties;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>The versions of one module or assembly file of the application.</summary>
    public class ModuleVersionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleVersionInfo" /> class with no assembly version.
        /// </summary>
        public ModuleVersionInfo(string name, string fileVersion, string path, string timestamp)
            : this(name, fileVersion, String.Empty, path, timestamp)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleVersionInfo" /> class.
        /// </summary>
        public ModuleVersionInfo(string name, string fileVersion, string assemblyVersion, string path, string timestamp)
        {
            this.Name = name;
            this.FileVersion = fileVersion;
            this.AssemblyVersion = assemblyVersion;
            this.Path = path;
            this.Timestamp = timestamp;
        }

        public string Name { get; private set; }
        public string FileVersion { get; private set; }
        public string AssemblyVersion { get; private set; }
        public string Path { get; private set; }
        public string Timestamp { get; private set; }

        /// <summary>Gets the column names, tab separated, in the order of <see cref="ToString(bool)"/>.</summary>
        public static string GetTsvHeader()
        {
            return String.Join("\t", ModuleVersionInfoWindowRes.NameColumnHeaderText, ModuleVersionInfoWindowRes.FileVersionColumnHeaderText,
                ModuleVersionInfoWindowRes.AssemblyVersionColumnHeaderText, ModuleVersionInfoWindowRes.PathColumnHeaderText,
                ModuleVersionInfoWindowRes.TimestampColumnHeaderText);
        }

        /// <summary>Gets the values in the header's order.</summary>
        /// <param name="tabSeparated">true for a tab-separated row; false for a comma-separated line.</param>
        public string ToString(bool tabSeparated)
        {
            return String.Join(tabSeparated ? "\t" : ", ", this.Name, this.FileVersion, this.AssemblyVersion, this.Path, this.Timestamp);
        }
    }
}

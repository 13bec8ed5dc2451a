using System.Collections;
using System.IO;
using System.Resources;
using Agilent.Brivivia.Wsl.UI.Dialogs;
using Xunit;

namespace ShowWindow.Tests
{
    /// <summary>
    /// GetTsvHeader cannot run here: its ResourceManager reads the assembly's attributes, and the
    /// ThemeInfo attribute's type is in WPF. The header's resources are read as it reads them.
    /// </summary>
    public class ModuleVersionInfoTests
    {
        [Fact]
        public void ColumnHeaderTextsAreEmbeddedUnderTheDesignerName()
        {
            var texts = new Hashtable();
            using (Stream stream = typeof(ModuleVersionInfo).Assembly.GetManifestResourceStream("Agilent.Brivivia.Wsl.Properties.ModuleVersionInfoWindowRes.resources"))
            using (var reader = new ResourceReader(stream))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    texts.Add(entry.Key, entry.Value);
                }
            }

            Assert.Equal("Name", texts["NameColumnHeaderText"]);
            Assert.Equal("File version", texts["FileVersionColumnHeaderText"]);
            Assert.Equal("Assembly version", texts["AssemblyVersionColumnHeaderText"]);
            Assert.Equal("Path", texts["PathColumnHeaderText"]);
            Assert.Equal("Timestamp", texts["TimestampColumnHeaderText"]);
        }

        [Fact]
        public void CopiedRowsHoldTheValuesInTheHeaderOrder()
        {
            var assembly = new ModuleVersionInfo("a.dll", "1.2.3.4", "1.0.0.0", @"C:\a.dll", "2014-03-01 10:30:00 AM");
            Assert.Equal("a.dll\t1.2.3.4\t1.0.0.0\tC:\\a.dll\t2014-03-01 10:30:00 AM", assembly.ToString(true));

            // A process module that is no assembly has an empty assembly version column.
            var module = new ModuleVersionInfo("b.dll", "5.6", @"C:\b.dll", "");
            Assert.Equal("b.dll\t5.6\t\tC:\\b.dll\t", module.ToString(true));
        }
    }
}

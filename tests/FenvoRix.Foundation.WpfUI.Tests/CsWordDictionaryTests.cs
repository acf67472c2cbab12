/*
 * xUnit tests for CsWordDictionary, each working on a dictionary file in a new GUID-named temp
 * folder. One test adds two words to a missing file and checks the UTF-16 contents under the #LID
 * header, the WordAdded order, the creation line in the shared log file and, where supported, the
 * registry entry. The other plants a UTF-8 file and checks that only a fresh header remains.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Xunit;

namespace FenvoRix.Foundation.WpfUI
{
    public class CsWordDictionaryTests
    {
        private static string NewDictionaryPath()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            return Path.Combine(CsDirectory.EnsureDirectoryExists(folder).FullName, "custom.dic");
        }

        private static string[] ReadUnicodeLines(string path)
        {
            // This checks that the first two bytes are the UTF-16 little-endian byte order mark
            // before the lines are read.
            Assert.Equal(Encoding.Unicode.GetPreamble(), File.ReadAllBytes(path).Take(2));
            return File.ReadAllLines(path, Encoding.Unicode);
        }

        [Fact]
        public void AddWordWritesNewUnicodeDictionaryAndRaisesWordAdded()
        {
            string path = NewDictionaryPath();
            CsWordDictionary dictionary = new CsWordDictionary(new Uri(path, UriKind.Absolute));
            List<string> added = new List<string>();
            dictionary.WordAdded += (sender, e) => added.Add(e.WordAdded);

            dictionary.AddWord("FenvoRix");
            dictionary.AddWord("WpfUI");

            Assert.Equal(new[] { "#LID " + CultureInfo.CurrentCulture.LCID, "FenvoRix", "WpfUI" },
                         ReadUnicodeLines(path));
            Assert.Equal(new[] { "FenvoRix", "WpfUI" }, added);
            string log = File.ReadAllText(Path.Combine(CsDirectory.GetApplicationDirectory().FullName,
                                                       "FenvoRix.Foundation.WpfUI.log"));
            Assert.Contains("Created new dictionary at \"" + path + "\"", log);
            if (CsWordDictionary.DoesOsSupportRegisteringDictionaries())
            {
                // This reads the real per-user registry value that AddWord wrote.
                Assert.Contains(path, (string[])Registry.GetValue(
                                    @"HKEY_CURRENT_USER\Software\Microsoft\Spelling\Dictionaries", "_Global_", null));
            }
        }

        [Fact]
        public void EnsureDictionaryExistsWritesAnewFileNotInUnicode()
        {
            string path = NewDictionaryPath();
            // A UTF-8 byte order mark makes the reader detect UTF-8, so EnsureDictionaryExists
            // deletes the file and writes a new one without the "stale" line.
            File.WriteAllLines(path, new[] { "#LID 1033", "stale" }, new UTF8Encoding(true));

            new CsWordDictionary(new Uri(path, UriKind.Absolute)).EnsureDictionaryExists();

            Assert.Equal(new[] { "#LID " + CultureInfo.CurrentCulture.LCID }, ReadUnicodeLines(path));
        }
    }
}

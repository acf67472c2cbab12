/*
 * Keeps a per-user word list for WPF spell checking in a UTF-16 file headed by a #LID line with
 * the current culture's locale id. AddWord calls EnsureDictionaryExists, which deletes a file in
 * any other encoding and recreates it if it is absent. On systems newer than Windows 7 it also
 * registers the path in the per-user spelling dictionaries registry value. AddWord then appends
 * the word and raises WordAdded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Microsoft.Win32;

namespace FenvoRix.Foundation.WpfUI
{
    public class CsWordDictionary
    {
        /// <summary>
        /// This is null until FileExists is first read. It is then set to true by
        /// EnsureDictionaryExists and to false when a wrongly encoded file is deleted.
        /// </summary>
        private bool? m_Exists;
        /// <summary>
        /// This is shared by all instances, so the OS check and its log line happen once per
        /// process.
        /// </summary>
        private static bool? m_SupportsRegisteringDictionaries;

        public event EventHandler<WordAddedEventArgs> WordAdded;

        public CsWordDictionary(Uri uri)
        {
            UriLocation = uri;
        }

        public Uri UriLocation { get; private set; }

        public bool FileExists
        {
            get
            {
                if (!m_Exists.HasValue)
                {
                    m_Exists = File.Exists(UriLocation.OriginalString);
                }

                return m_Exists.Value;
            }
        }

        /// <summary>
        /// This always uses the Uri of SpellCheckTextBox.WordDictionary, whatever textBox is. On
        /// supported systems the add-then-clear pair leaves the collection empty; otherwise
        /// clear-then-add leaves exactly that one Uri in it.
        /// </summary>
        public static void RefreshDictionary(CsTextBox textBox)
        {
            if (DoesOsSupportRegisteringDictionaries())
            {
                SpellCheck.GetCustomDictionaries(textBox).Add(SpellCheckTextBox.WordDictionary.UriLocation);
                SpellCheck.GetCustomDictionaries(textBox).Clear();
            }
            else
            {
                SpellCheck.GetCustomDictionaries(textBox).Clear();
                SpellCheck.GetCustomDictionaries(textBox).Add(SpellCheckTextBox.WordDictionary.UriLocation);
            }
        }

        public static bool DoesOsSupportRegisteringDictionaries()
        {
            if (!m_SupportsRegisteringDictionaries.HasValue)
            {
                const string section = "CsWordDictionary.DoesOsSupportRegisteringDictionaries";
                // Versions 6.1 and below count as unsupported: 6.1 gives false, while 6.2 and 10.0
                // give true.
                if (Environment.OSVersion.Version.Major < 6 ||
                    Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor <= 1)
                {
                    // Windows 7 and earlier don't support this
                    LogFile.EnterInformation(section, "Registry Spelling Dictionaries Not Supported.");
                    m_SupportsRegisteringDictionaries = false;
                }
                else
                {
                    LogFile.EnterInformation(section, "Registry Spelling Dictionaries Supported.");
                    m_SupportsRegisteringDictionaries = true;
                }
            }

            return m_SupportsRegisteringDictionaries.Value;
        }

        public void EnsureDictionaryExists()
        {
            // This must run before the existence check: deleting a wrongly encoded file resets the
            // cache to false, so the block below recreates the file.
            EnsureFileEncodingIsCorrect();

            if (!FileExists)
            {
                LogFile.EnterInformation(
                    "CsWordDictionary.EnsureDictionaryExists",
                    "Created new dictionary at \"" + UriLocation.OriginalString + "\"");
                string lidLine = "#LID " + System.Globalization.CultureInfo.CurrentCulture.LCID;
                File.WriteAllLines(UriLocation.OriginalString, new[] { lidLine }, Encoding.Unicode);
                // Registration happens only when the file is newly written; an existing file is
                // never re-registered.
                EnsureDictionaryHasBeenAddedToRegistry();
            }

            m_Exists = true;
        }

        public void AddWord(string wordToAdd)
        {
            EnsureDictionaryExists();
            // The word is appended in UTF-16 to match the header, and on a non-empty file the
            // writer adds no second byte order mark.
            using (StreamWriter writer = new StreamWriter(UriLocation.OriginalString, true, Encoding.Unicode))
            {
                writer.WriteLine(wordToAdd);
            }

            OnWordAdded(wordToAdd);
        }

        protected virtual void OnWordAdded(string addedWord)
        {
            WordAdded?.Invoke(this, new WordAddedEventArgs(addedWord));
        }

        private void EnsureDictionaryHasBeenAddedToRegistry()
        {
            if (!DoesOsSupportRegisteringDictionaries())
            {
                return;
            }

            const string key = @"HKEY_CURRENT_USER\Software\Microsoft\Spelling\Dictionaries";
            const string value = "_Global_";
            // The value is a multi-string. When it is missing or of another type, the cast gives
            // null and an empty list is used.
            var registeredDictionaries = (Registry.GetValue(key, value, null) as string[])?.ToList();
            if (registeredDictionaries == null)
            {
                registeredDictionaries = new List<string>();
            }

            // Contains is a substring test, so an entry that merely includes this path, such as
            // the path plus ".bak", counts as already registered.
            if (!registeredDictionaries.Any(s => s.Contains(UriLocation.OriginalString)))
            {
                LogFile.EnterInformation(
                    "CsWordDictionary.EnsureDictionaryHasBeenAddedToRegistry",
                    "Registered Dictionary to registery.");
                registeredDictionaries = registeredDictionaries.Where(f => !string.IsNullOrWhiteSpace(f)).ToList();
                registeredDictionaries.Add(UriLocation.OriginalString);
                Registry.SetValue(key, value, registeredDictionaries.ToArray());
            }
        }

        private void EnsureFileEncodingIsCorrect()
        {
            if (FileExists)
            {
                bool deleteFile;
                using (StreamReader reader = new StreamReader(UriLocation.OriginalString, true))
                {
                    // CurrentEncoding is set from the byte order mark only after the first Read. A
                    // file with no mark, or an empty file, keeps the default UTF-8 and is deleted,
                    // as is a big-endian UTF-16 file.
                    reader.Read();
                    deleteFile = !Equals(reader.CurrentEncoding, Encoding.Unicode);
                }

                if (deleteFile)
                {
                    LogFile.EnterInformation(
                        "CsWordDictionary.EnsureFileEncodingIsCorrect",
                        "Deleting current Word Dictionary at " + UriLocation.OriginalString +
                        " because it is not in Unicode.");
                    File.Delete(UriLocation.OriginalString);
                    m_Exists = false;
                }
            }
        }
    }
}

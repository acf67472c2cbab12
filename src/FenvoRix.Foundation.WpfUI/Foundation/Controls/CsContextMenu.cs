/*
 * Builds a text box context menu afresh each time it opens: spelling suggestions for the caret
 * position with a separator, then Ignore All and Add To Dictionary when the caret touches a word,
 * then Cut, Copy and Paste. Closing empties the menu, so the six items made in the constructor are
 * reused. Spelling features work only when the opening control is a CsTextBox.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public class CsContextMenu : ContextMenu
    {
        private MenuItem m_Cut;
        private MenuItem m_Copy;
        private MenuItem m_Paste;
        private MenuItem m_IgnoreAll;
        private MenuItem m_AddToDictionary;
        private Control m_OpeningControl;

        public CsContextMenu(Control openingControl)
        {
            Opened += (s, e) => MenuOpened();
            Closed += (s, e) => MenuClosed();
            m_OpeningControl = openingControl;
            InitialiseMenuItems();
        }

        private void AddMenuItems()
        {
            if (IsCaretUnderWord())
            {
                Items.Add(m_IgnoreAll);
                Items.Add(m_AddToDictionary);
                Items.Add(new Separator());
            }
            Items.Add(m_Cut);
            Items.Add(m_Copy);
            Items.Add(m_Paste);
        }

        private void AddWordCorrectionsToContextMenu()
        {
            if (m_OpeningControl is CsTextBox textBox)
            {
                var suggestions = textBox.GetSpellingError(textBox.CaretIndex)?.Suggestions;
                if (suggestions != null)
                {
                    foreach (var option in suggestions)
                    {
                        var correction = new MenuItem()
                        {
                            Header = option,
                            Command = EditingCommands.CorrectSpellingError,
                            CommandParameter = option
                        };
                        Items.Add(correction);
                    }
                    // The suggestions fill indexes 0 to n-1 of the emptied list, so the separator
                    // lands right after them: three suggestions put it at index 3. An empty,
                    // non-null list still inserts a separator at index 0.
                    Items.Insert(suggestions.Count(), new Separator());
                }
            }
        }

        private string GetWordUnderCaret()
        {
            if (!IsCaretUnderWord())
                return null;

            if (m_OpeningControl is not CsTextBox textBox)
                return null;

            var text = textBox.Text.ToCharArray();

            // A caret at the very end returns null even when a word ends there.
            if (textBox.CaretIndex >= text.Length)
                return null;

            var wordStart = textBox.CaretIndex;
            var wordEnd = wordStart;

            // The range grows left and right over letters and hyphens: in "well-known fact" with
            // the caret at 3 it becomes 0 to 10, giving "well-known".
            while (wordStart > 0 && (char.IsLetter(text[wordStart - 1]) || text[wordStart - 1] == '-'))
                wordStart--;

            while (wordEnd < text.Length && (char.IsLetter(text[wordEnd]) || text[wordEnd] == '-'))
                wordEnd++;

            return textBox.Text.Substring(wordStart, wordEnd - wordStart);
        }

        private void InitialiseMenuItems()
        {
            m_IgnoreAll = new MenuItem() { Header = "Ignore All", Command = EditingCommands.IgnoreSpellingError };
            m_AddToDictionary = new MenuItem() { Header = "Add To Dictionary" };
            m_AddToDictionary.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(AddWordToCustomDictionary));
            m_Cut = new MenuItem() { Header = "Cut", Command = ApplicationCommands.Cut };
            m_Copy = new MenuItem() { Header = "Copy", Command = ApplicationCommands.Copy };
            m_Paste = new MenuItem() { Header = "Paste", Command = ApplicationCommands.Paste };
        }

        private bool IsCaretUnderWord()
        {
            if (m_OpeningControl is not CsTextBox textBox)
                return false;

            var text = textBox.Text.ToCharArray();

            // && binds tighter than ||, so the caret counts as outside a word only at or past the
            // end of the text, or with whitespace on both sides. In "a  b", position 2 gives
            // false.
            if ((textBox.SelectionStart >= text.Length) ||
                ((textBox.SelectionStart > 0) && char.IsWhiteSpace(text[textBox.SelectionStart - 1])) &&
                ((textBox.SelectionStart < text.Length) && char.IsWhiteSpace(text[textBox.SelectionStart])))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void MenuOpened()
        {
            Items.Clear();
            AddWordCorrectionsToContextMenu();
            // At this point Items holds only corrections, so Add To Dictionary is enabled only
            // when a suggestion list was found at the caret.
            m_AddToDictionary.IsEnabled = !Items.IsEmpty;
            AddMenuItems();
        }

        private void MenuClosed()
        {
            Items.Clear();
        }

        private void AddWordToCustomDictionary(object sender, EventArgs e)
        {
            var textBox = m_OpeningControl as CsTextBox;
            var word = textBox?.SelectedText?.Trim();
            if (string.IsNullOrEmpty(word))
                word = GetWordUnderCaret()?.Trim();

            // The word is written straight to the shared dictionary file, bypassing
            // CsWordDictionary.AddWord: no WordAdded event is raised, no encoding check runs, and
            // nothing is written when the file does not exist. textBox is non-null here, since a
            // word can only come from a CsTextBox.
            if (!string.IsNullOrEmpty(word) && !word.Contains(" ") && File.Exists(SpellCheckTextBox.WordDictionary.UriLocation.OriginalString))
            {
                var writer = new StreamWriter(SpellCheckTextBox.WordDictionary.UriLocation.OriginalString, true, Encoding.Unicode);
                writer.WriteLine(word);
                writer.Close();
                CsWordDictionary.RefreshDictionary(textBox);
            }
        }
    }
}

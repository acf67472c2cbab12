/*
 * Context menu for SpellCheckTextBox that rebuilds its items on every opening from the inner box's
 * caret, selection and spelling error. It lists the suggestions at the caret and a separator, then
 * Ignore All and Add to Dictionary when the caret touches a word, then Cut, Copy and Paste. On
 * closing it empties itself. Add to Dictionary writes into the shared
 * SpellCheckTextBox.WordDictionary and refreshes the inner box.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public class SpellCheckTextBoxContextMenu : ContextMenu
    {
        /// <summary>
        /// Fixed items are created once and re-added each opening, while suggestion items are
        /// rebuilt every time.
        /// </summary>
        private MenuItem m_Cut;
        private MenuItem m_Copy;
        private MenuItem m_Paste;
        private MenuItem m_IgnoreAll;
        private MenuItem m_AddToDictionary;
        private SpellCheckTextBox m_OpeningControl;

        public SpellCheckTextBoxContextMenu(SpellCheckTextBox openingControl)
        {
            m_OpeningControl = openingControl;
            InitialiseMenuItems();
        }

        /// <summary>
        /// Every query reads the inner box of the owning control.
        /// </summary>
        public CsTextBox TextBox => m_OpeningControl.SpTextBox;

        private void AddMenuItems()
        {
            // Ignore All and Add to Dictionary need a word at the caret; otherwise only the
            // clipboard items appear.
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
            var suggestions = TextBox.GetSpellingError(TextBox.CaretIndex)?.Suggestions;
            if (suggestions != null)
            {
                foreach (var suggestion in suggestions)
                {
                    MenuItem correctionMenuItem = new MenuItem
                    {
                        Header = suggestion,
                        Command = EditingCommands.CorrectSpellingError,
                        CommandParameter = suggestion
                    };
                    Items.Add(correctionMenuItem);
                }

                // After Items.Clear the suggestions fill indices 0 to n-1, so with 3 suggestions
                // the separator goes in at index 3, the end. An error with no suggestions still
                // gets the separator.
                Items.Insert(suggestions.Count(), new Separator());
            }
        }

        /// <summary>
        /// Same letter-and-hyphen scan as DictionaryTextBox.GetWordUnderCaret, applied to this
        /// menu's inner box.
        /// </summary>
        private string GetWordUnderCaret()
        {
            if (!IsCaretUnderWord())
            {
                return null;
            }

            char[] text = TextBox.Text.ToCharArray();
            if (TextBox.CaretIndex >= text.Length)
            {
                return null;
            }

            int wordStart = TextBox.CaretIndex;
            int wordEnd = wordStart;
            while (wordStart > 0 && (char.IsLetter(text[wordStart - 1]) || text[wordStart - 1] == '-'))
            {
                wordStart -= 1;
            }

            while (wordEnd < text.Length && (char.IsLetter(text[wordEnd]) || text[wordEnd] == '-'))
            {
                wordEnd += 1;
            }

            return TextBox.Text.Substring(wordStart, wordEnd - wordStart);
        }

        private void InitialiseMenuItems()
        {
            m_IgnoreAll = CreateNewMenuItem("Ignore All", EditingCommands.IgnoreSpellingError);
            m_AddToDictionary = CreateNewMenuItem("Add to Dictionary");
            m_AddToDictionary.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(AddWordToCustomDictionary));
            m_Cut = CreateNewMenuItem("Cut", ApplicationCommands.Cut);
            m_Copy = CreateNewMenuItem("Copy", ApplicationCommands.Copy);
            m_Paste = CreateNewMenuItem("Paste", ApplicationCommands.Paste);
        }

        private MenuItem CreateNewMenuItem(string header, RoutedUICommand applicationCommand = null)
        {
            return new MenuItem
            {
                Header = header,
                Command = applicationCommand,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center
            };
        }

        /// <summary>
        /// False when SelectionStart is at or past the end of the text, or has whitespace directly
        /// before and after it.
        /// </summary>
        private bool IsCaretUnderWord()
        {
            char[] text = TextBox.Text.ToCharArray();

            if (TextBox.SelectionStart >= text.Length || (TextBox.SelectionStart > 0
                && char.IsWhiteSpace(text[TextBox.SelectionStart - 1])) && (TextBox.SelectionStart < text.Length
                && char.IsWhiteSpace(text[TextBox.SelectionStart])))
            {
                return false;
            }

            return true;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            // Both handlers are attached before the base call raises Opened, so MenuOpened runs
            // for this opening. Each handler then detaches itself, and the next opening attaches
            // them again.
            Opened += MenuOpened;
            Closed += MenuClosed;
            base.OnOpened(e);
        }

        private void MenuOpened(object sender, System.EventArgs e)
        {
            Items.Clear();
            AddWordCorrectionsToContextMenu();

            // Enabled only when the caret is on a spelling error, since only then do suggestions
            // or their separator fill Items.
            m_AddToDictionary.IsEnabled = !Items.IsEmpty;

            AddMenuItems();
            Opened -= MenuOpened;
        }

        private void MenuClosed(object sender, System.EventArgs e)
        {
            Items.Clear();
            Closed -= MenuClosed;
        }

        /// <summary>
        /// Selected text takes precedence over the word at the caret. Empty or multi-word results
        /// are dropped, and after a word is added the inner box is refreshed.
        /// </summary>
        private void AddWordToCustomDictionary(object sender, System.EventArgs e)
        {
            string wordToAdd = TextBox?.SelectedText?.Trim();
            if (string.IsNullOrEmpty(wordToAdd))
            {
                wordToAdd = GetWordUnderCaret()?.Trim();
            }

            if (string.IsNullOrEmpty(wordToAdd) || wordToAdd.Contains(" "))
            {
                return;
            }

            SpellCheckTextBox.WordDictionary.AddWord(wordToAdd);
            CsWordDictionary.RefreshDictionary(m_OpeningControl.SpTextBox);
        }
    }
}

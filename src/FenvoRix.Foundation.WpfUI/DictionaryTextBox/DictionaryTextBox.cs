/*
 * Extends the Ctrl+Enter text box with a context menu rebuilt on each opening. The menu holds
 * spelling suggestions, Ignore All, an optional Add to Dictionary entry, then Cut, Copy and Paste,
 * all placed above any items the menu already has. Inserted items are tracked so that closing, or
 * the next opening, removes exactly those. Setting AddToDictionaryDestination subscribes weakly to
 * that dictionary's WordAdded event, so this box's spell check is refreshed whenever the
 * dictionary reports a word.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public class DictionaryTextBox : CsTextBox
    {
        private static readonly DependencyProperty m_AddToDictionaryDestinationProperty
            = DependencyProperty.Register("AddToDictionaryDestination", typeof(CsWordDictionary),
                                          typeof(DictionaryTextBox),
                                          new PropertyMetadata(DependencyPropertyChanged));

        /// <summary>
        /// Every control this class inserted into ContextMenu, so ClearAddedItems removes only
        /// those and keeps items supplied from outside.
        /// </summary>
        private readonly List<Control> m_AddedContextMenuItems = new List<Control>();

        public CsWordDictionary AddToDictionaryDestination
        {
            get { return (CsWordDictionary)GetValue(m_AddToDictionaryDestinationProperty); }
            set { SetValue(m_AddToDictionaryDestinationProperty, value); }
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // OnContextMenuOpening inserts into ContextMenu.Items without a null check, so a menu
            // must exist; a menu set elsewhere is kept and extended.
            if (ContextMenu == null)
            {
                ContextMenu = new ContextMenu
                {
                    HorizontalContentAlignment = HorizontalAlignment.Left,
                    VerticalContentAlignment = VerticalAlignment.Center
                };
            }
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Removes leftovers from an earlier opening first, so entries never pile up.
            ClearAddedItems();

            base.OnContextMenuOpening(e);

            List<Control> items = new List<Control>();
            if (SpellCheck.IsEnabled)
            {
                // When the caret is not on a spelling error, only Ignore All and the optional
                // dictionary entry are offered.
                SpellingError error = GetSpellingError(CaretIndex);
                if (error != null)
                {
                    foreach (string suggestion in error.Suggestions)
                    {
                        MenuItem correctionMenuItem = CreateNewMenuItem(suggestion,
                                                                        EditingCommands.CorrectSpellingError);
                        correctionMenuItem.CommandParameter = suggestion;
                        items.Add(correctionMenuItem);
                    }

                    items.Add(new Separator());
                }

                items.Add(CreateNewMenuItem("Ignore All", EditingCommands.IgnoreSpellingError));
                if (AddToDictionaryDestination != null)
                {
                    MenuItem addToDictionary = CreateNewMenuItem("Add to Dictionary");
                    addToDictionary.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(AddWordToCustomDictionary));
                    items.Add(addToDictionary);
                }

                items.Add(new Separator());
            }

            items.Add(CreateNewMenuItem("Cut", ApplicationCommands.Cut));
            items.Add(CreateNewMenuItem("Copy", ApplicationCommands.Copy));
            items.Add(CreateNewMenuItem("Paste", ApplicationCommands.Paste));

            // Separates the new block from existing items; an empty menu gets no trailing
            // separator.
            if (!ContextMenu.Items.IsEmpty)
            {
                items.Add(new Separator());
            }

            // Inserting the reversed list one item at a time at index 0 keeps the built order at
            // the top. For [Suggestion, Separator, Ignore All], the inserts go Ignore All,
            // Separator, Suggestion, which leaves Suggestion first.
            items.Reverse();
            foreach (Control item in items)
            {
                ContextMenu.Items.Insert(0, item);
                m_AddedContextMenuItems.Add(item);
            }
        }

        protected override void OnContextMenuClosing(ContextMenuEventArgs e)
        {
            base.OnContextMenuClosing(e);
            ClearAddedItems();
        }

        private static void DependencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DictionaryTextBox textBox = d as DictionaryTextBox;
            if (textBox != null && e.Property == m_AddToDictionaryDestinationProperty)
            {
                CsWordDictionary oldDictionary = e.OldValue as CsWordDictionary;
                CsWordDictionary newDictionary = e.NewValue as CsWordDictionary;

                // WeakEventManager holds the handler weakly, so the dictionary does not keep this
                // box alive. Dropping the old subscription stops a replaced dictionary from
                // triggering refreshes.
                if (oldDictionary != null)
                {
                    WeakEventManager<CsWordDictionary, WordAddedEventArgs>.RemoveHandler(
                        oldDictionary, "WordAdded", textBox.AddToDictionaryDestination_WordAdded);
                }

                if (newDictionary != null)
                {
                    WeakEventManager<CsWordDictionary, WordAddedEventArgs>.AddHandler(
                        newDictionary, "WordAdded", textBox.AddToDictionaryDestination_WordAdded);
                }

                // When this returns false, this box's own SpellCheck custom dictionaries are kept
                // in step: the old URI is removed and the new one added.
                if (!CsWordDictionary.DoesOsSupportRegisteringDictionaries())
                {
                    if (oldDictionary != null)
                    {
                        SpellCheck.GetCustomDictionaries(textBox).Remove(oldDictionary.UriLocation);
                    }

                    if (newDictionary != null)
                    {
                        SpellCheck.GetCustomDictionaries(textBox).Add(newDictionary.UriLocation);
                    }
                }
            }
        }

        /// <summary>
        /// A new delegate over the same method and instance compares equal, so RemoveHandler finds
        /// the one added earlier; the tracking list is emptied afterwards.
        /// </summary>
        private void ClearAddedItems()
        {
            foreach (Control addedContextMenuItem in m_AddedContextMenuItems)
            {
                addedContextMenuItem.RemoveHandler(MenuItem.ClickEvent,
                                                   new RoutedEventHandler(AddWordToCustomDictionary));

                // ReSharper disable PossiblyMistakenUseOfParamsMethod
                m_AddedContextMenuItems.ForEach(x => ContextMenu.Items.Remove(x));
                // ReSharper restore PossiblyMistakenUseOfParamsMethod
            }

            m_AddedContextMenuItems.Clear();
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
        /// Because &amp;&amp; binds tighter than ||, this is false when SelectionStart is at or
        /// past the end, or has whitespace on both sides. For example, in "a  b" with
        /// SelectionStart 2, both neighbours are spaces.
        /// </summary>
        private bool IsCaretUnderWord()
        {
            char[] text = Text.ToCharArray();

            if (SelectionStart >= text.Length || (SelectionStart > 0 && char.IsWhiteSpace(text[SelectionStart - 1])) &&
                (SelectionStart < text.Length && char.IsWhiteSpace(text[SelectionStart])))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expands from CaretIndex over letters and hyphens. For "well-known words" with the caret
        /// at 3, the bounds grow to 0 and 10, giving "well-known"; a caret on other characters
        /// yields an empty string.
        /// </summary>
        private string GetWordUnderCaret()
        {
            if (!IsCaretUnderWord())
            {
                return null;
            }

            char[] text = Text.ToCharArray();
            if (CaretIndex >= text.Length)
            {
                return null;
            }

            int wordStart = CaretIndex;
            int wordEnd = wordStart;
            while (wordStart > 0 && (char.IsLetter(text[wordStart - 1]) || text[wordStart - 1] == '-'))
            {
                wordStart--;
            }

            while (wordEnd < text.Length && (char.IsLetter(text[wordEnd]) || text[wordEnd] == '-'))
            {
                wordEnd++;
            }

            return Text.Substring(wordStart, wordEnd - wordStart);
        }

        /// <summary>
        /// Selected text wins over the word at the caret. Empty results or anything with a space
        /// are dropped, so only single words reach AddWord. Refreshing is left to the WordAdded
        /// handler.
        /// </summary>
        private void AddWordToCustomDictionary(object sender, System.EventArgs e)
        {
            if (AddToDictionaryDestination == null)
            {
                return;
            }

            string wordToAdd = SelectedText?.Trim();
            if (string.IsNullOrEmpty(wordToAdd))
            {
                wordToAdd = GetWordUnderCaret()?.Trim();
            }

            if (string.IsNullOrEmpty(wordToAdd) || wordToAdd.Contains(" "))
            {
                return;
            }

            AddToDictionaryDestination.AddWord(wordToAdd);
        }

        /// <summary>
        /// Runs for every WordAdded from the destination, whichever box added the word.
        /// </summary>
        private void AddToDictionaryDestination_WordAdded(object sender, WordAddedEventArgs e)
        {
            CsWordDictionary.RefreshDictionary(this);
        }
    }
}

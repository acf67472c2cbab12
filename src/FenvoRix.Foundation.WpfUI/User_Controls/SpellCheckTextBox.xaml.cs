/*
 * User control wrapping the inner text box SpTextBox with spell checking. It attaches
 * SpellCheckTextBoxContextMenu, builds the box's data context from DataSource, and re-raises
 * Submit from SpTextBox_Submit with itself as sender. All instances share one lazily created
 * dictionary file in a Custom Dictionary folder under the application directory. When
 * DoesOsSupportRegisteringDictionaries is false, the file's URI is added to the inner box's custom
 * dictionaries on each Loaded, and the list is cleared on Unloaded.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace FenvoRix.Foundation.WpfUI
{
    public partial class SpellCheckTextBox
    {
        /// <summary>
        /// Each change wraps the new source in a SpellCheckTextBoxDataContext set as SpTextBox's
        /// DataContext, so bindings inside see only Text, IsReadOnly and MaxLength.
        /// </summary>
        public static readonly DependencyProperty m_DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(ISpellCheckTextBoxDataSource), typeof(SpellCheckTextBox), new PropertyMetadata(null,
                (d, e) =>
                {
                    SpellCheckTextBox spellCheckTextBox = (SpellCheckTextBox)d;
                    spellCheckTextBox.SpTextBox.DataContext =
                        new SpellCheckTextBoxDataContext((ISpellCheckTextBoxDataSource)e.NewValue);
                }));

        /// <summary>
        /// Static, so the dictionary is created once and shared by every SpellCheckTextBox.
        /// </summary>
        private static CsWordDictionary m_Dictionary;

        public SpellCheckTextBox()
        {
            InitializeComponent();

            // When IsInDesignMode is true, the constructor stops here, so no menu is attached and
            // the dictionary file is not touched.
            if (this.IsInDesignMode())
            {
                return;
            }

            SpellCheckTextBoxContextMenu spellCheckTextBoxContextMenu = new SpellCheckTextBoxContextMenu(this)
            {
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center
            };

            SpTextBox.ContextMenu = spellCheckTextBoxContextMenu;

            if (!CsWordDictionary.DoesOsSupportRegisteringDictionaries())
            {
                SpTextBox.Loaded += (s, e) => SpellCheck.GetCustomDictionaries(SpTextBox).Add(WordDictionary.UriLocation);
            }
        }

        public static CsWordDictionary WordDictionary
        {
            get
            {
                if (m_Dictionary == null)
                {
                    // Creates the folder if needed and wraps the absolute file path in a URI;
                    // EnsureDictionaryExists runs only on this first access.
                    m_Dictionary = new CsWordDictionary(new Uri(
                                                            Path.Combine(
                                                                CsDirectory
                                                                   .EnsureDirectoryExists(
                                                                        Path.Combine(
                                                                            CsDirectory.GetApplicationDirectory()
                                                                               .FullName,
                                                                            "Custom Dictionary"))
                                                                   .FullName,
                                                                "OSC_user_custom_dict.dic"),
                                                            UriKind.Absolute));
                    m_Dictionary.EnsureDictionaryExists();
                }

                return m_Dictionary;
            }
        }

        public ISpellCheckTextBoxDataSource DataSource
        {
            get => (ISpellCheckTextBoxDataSource)GetValue(m_DataSourceProperty);
            set => SetValue(m_DataSourceProperty, value);
        }

        public void SelectForEditing()
        {
            SpTextBox.Focus();
        }

        public event EventHandler Submit;

        protected virtual void OnSubmit(EventArgs e)
        {
            Submit?.Invoke(this, e);
        }

        private void SpTextBox_Submit(object sender, EventArgs e)
        {
            OnSubmit(e);
        }

        private void SpTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the add on Loaded, so reloading does not pile up copies of the URI.
            SpellCheck.GetCustomDictionaries(SpTextBox).Clear();
        }

        private class SpellCheckTextBoxDataContext
        {
            private ISpellCheckTextBoxDataSource m_SourceInformation;

            public SpellCheckTextBoxDataContext(ISpellCheckTextBoxDataSource sourceInformation)
            {
                m_SourceInformation = sourceInformation;
            }

            public string Text
            {
                get => m_SourceInformation.Text;
                set => m_SourceInformation.Text = value;
            }

            public bool IsReadOnly => m_SourceInformation.IsReadOnly;

            public int MaxLength => m_SourceInformation.MaxLength;
        }
    }
}

/*
 * Defines what a spell-check text box reads from its source: whether it is editable, its text, and
 * a length limit.
 */
namespace FenvoRix.Foundation.WpfUI
{
    /// <summary>
    /// Interface that provides the SpellCheckTextBox information about its bounded property.
    /// </summary>
    public interface ISpellCheckTextBoxDataSource
    {
        bool IsReadOnly { get; }

        /// <summary>
        /// Text is the only member with a setter, so every implementer must accept writes to it.
        /// </summary>
        string Text { get; set; }

        int MaxLength { get; }
    }
}

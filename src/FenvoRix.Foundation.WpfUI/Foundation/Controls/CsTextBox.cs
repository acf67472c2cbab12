/*
 * Text box that raises Submit on Ctrl+Enter while AcceptsCtrlEnter is true, which is the default.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace FenvoRix.Foundation.WpfUI
{
    public class CsTextBox : System.Windows.Controls.TextBox
    {
        public event EventHandler Submit;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Modifiers is tested bitwise, so Ctrl+Shift+Enter also submits. The key is marked
            // handled, yet base handling still runs.
            if (e.Key == Key.Return && (Keyboard.Modifiers & ModifierKeys.Control) > 0 && AcceptsCtrlEnter)
            {
                OnSubmit(EventArgs.Empty);
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        protected virtual void OnSubmit(EventArgs e)
        {
            Submit?.Invoke(this, e);
        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(typeof(bool), "True")]
        [Description("Gets or set a value indicating whether pressing CTRL-Enter raises the Submit Event.")]
        public bool AcceptsCtrlEnter { get; set; } = true;
    }
}

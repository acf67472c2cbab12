/*
 * TabControl subclass with no added state or behaviour.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsTabControl : System.Windows.Controls.TabControl
    {
        public CsTabControl()
        {
        }
    }
}

/*
 * ToolBar subclass with no added state or behaviour.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsToolbar : System.Windows.Controls.ToolBar
    {
        public CsToolbar()
        {
        }
    }
}

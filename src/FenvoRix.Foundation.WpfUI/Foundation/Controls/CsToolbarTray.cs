/*
 * ToolBarTray subclass; behaves exactly like the base tray.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsToolbarTray : System.Windows.Controls.ToolBarTray
    {
        public CsToolbarTray()
        {
        }
    }
}

/*
 * StackPanel subclass adding no behaviour beyond the base panel.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsStackPanel : System.Windows.Controls.StackPanel
    {
        public CsStackPanel()
        {
        }
    }
}

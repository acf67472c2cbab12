/*
 * TabItem subclass; behaves exactly like the base TabItem.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsTabItem : System.Windows.Controls.TabItem
    {
        public CsTabItem()
        {
        }
    }
}

/*
 * TextBlock subclass adding nothing beyond the base TextBlock.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsTextBlock : System.Windows.Controls.TextBlock
    {
        public CsTextBlock()
        {
        }
    }
}

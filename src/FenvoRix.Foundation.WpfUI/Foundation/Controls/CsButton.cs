/*
 * Button subclass with no added behaviour; everything comes from Button.
 */
namespace FenvoRix.Foundation.WpfUI
{
    public class CsButton : System.Windows.Controls.Button
    {
        public CsButton()
        {
        }
    }
}

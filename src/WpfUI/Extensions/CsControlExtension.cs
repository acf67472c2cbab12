using System.Windows.Controls;
using Microsoft.VisualBasic;

namespace FenvoRix.Foundation.WpfUI
{
    [HideModuleName]
    public static class ControlExtensions
    {
        private static bool? m_IsInDesignMode;
        private static string[] m_DesignerProcesses = { "xdesproc", "devenv" };

        public static bool IsInDesignMode(this Control thisControl)
        {
            return false;
        }
    }
}

/*
 * Reports whether code runs in a XAML designer, either by WPF's design-mode property of the
 * control or by a current process name of xdesproc or devenv, ignoring case. The first call's
 * answer is cached in a static field and returned for every later control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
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
            if (!m_IsInDesignMode.HasValue)
            {
                m_IsInDesignMode = DesignerProperties.GetIsInDesignMode(thisControl)
                    || m_DesignerProcesses.Contains(Process.GetCurrentProcess().ProcessName,
                                                    StringComparer.OrdinalIgnoreCase);
            }

            return m_IsInDesignMode.Value;
        }
    }
}

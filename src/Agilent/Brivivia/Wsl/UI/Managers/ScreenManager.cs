using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// Keeps the bounds of the virtual desktop, the union of all monitors.
    /// </summary>
    public static class ScreenManager
    {
        /// <summary>
        /// Gets the virtual desktop bounds stored by the last <see cref="UpdateVirtualDesktopRect"/>.
        /// </summary>
        public static Rect VirtualDesktopRect { get; private set; }

        public static void UpdateVirtualDesktopRect()
        {
            VirtualDesktopRect = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
        }
    }
}

using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Options for creating a Visible Splash Screen
    /// </summary>
    public class SplashScreenCreationOptions
    {
        /// <summary>
        /// Override the Agilent Logo Title Visibility
        /// </summary>
        public Visibility? AgilentTitleVisibility { get; set; }
    }
}

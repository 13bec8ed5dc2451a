/*
 * Code-behind for the splash screen window: the constructor loads the XAML layout and takes
 * optional creation options, and a change to the status text asks the view model to scroll the
 * status area to the end.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Interaction logic for SplashScreenWindow.xaml
    /// </summary>
    internal partial class SplashScreenWindow : Window
    {
        public SplashScreenWindow(SplashScreenCreationOptions creationOptions)
        {
            this.InitializeComponent();
            if (creationOptions != null)
            {
                var visibilityDefined = creationOptions.AgilentTitleVisibility.HasValue;
            }
        }


        #region "USER INTERFACE EVENT HANDLERS"


        private void StatusWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Scroll the status window to the end of each text change
            if (this.DataContext is SplashScreenWindowViewModel viewModel)
            {
                // The DataContext is only read here, never set; if it is not a
                // SplashScreenWindowViewModel, a text change causes no scrolling.
                viewModel.ScrollStatusWindow();
            }
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private void DisplayDebugGridLines()
        {
        }

        private void ProductName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion "USER INTERFACE EVENT HANDLERS"
    }
}

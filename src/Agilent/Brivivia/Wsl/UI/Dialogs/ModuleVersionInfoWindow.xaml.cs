/*
 * Code-behind for the window that ModuleVersionInfoDialog creates and shows modally; it loads its
 * XAML layout and closes itself when its close button is clicked.
 */
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Interaction logic for ModuleVersionInfoWindow.xaml
    /// </summary>
    internal partial class ModuleVersionInfoWindow : NorvetoDialog
    {
        public ModuleVersionInfoWindow()
            : base()
        {
            this.InitializeComponent();
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

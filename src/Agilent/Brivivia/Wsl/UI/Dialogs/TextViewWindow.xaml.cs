/*
 * Code-behind for a dialog window that loads its XAML layout in the constructor and closes itself
 * from its close button's click handler.
 */
using System.Windows;

using Microsoft.Win32;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// Interaction logic for TextViewWindow.xaml
    /// </summary>
    internal partial class TextViewWindow : NorvetoDialog
    {
        public TextViewWindow()
            : base()
        {
            InitializeComponent();
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>A modal dialog box that shows the application's name, version and copyright.</summary>
    public class AboutBox
    {
        private AboutBoxWindow _view;

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBox" /> class.
        /// </summary>
        /// <param name="applicationName">Name of the application, also shown in the title.</param>
        /// <param name="version">The version text.</param>
        /// <param name="copyright">The copyright text.</param>
        /// <param name="image">The application image.</param>
        public AboutBox(string applicationName, string version, string copyright, Uri image)
        {
            _view = new AboutBoxWindow();
            _view.Title = "About " + applicationName;
            _view._nameTextBlock.Text = applicationName;
            _view._versionTextBlock.Text = version;
            _view._copyrightTextBlock.Text = copyright;
            _view._applicationImage.Source = new BitmapImage(image);
        }

        public string ApplicationNameSubtitle
        {
            get { return _view._subtitleTextBlock.Text; }
            set { ShowText(_view._subtitleTextBlock, value); }
        }

        public string YearUpdate
        {
            get { return _view._yearUpdateTextBlock.Text; }
            set { _view._yearUpdateTextBlock.Text = value; }
        }

        public string ApplicationLicenseInformation
        {
            get { return _view._licenseTextBlock.Text; }
            set { ShowText(_view._licenseTextBlock, value); }
        }

        public string ApplicationReleaseDate
        {
            get { return _view._releaseDateTextBlock.Text; }
            set { _view._releaseDateTextBlock.Text = value; }
        }

        /// <summary>
        /// Shows the dialog box modal.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public void ShowModal(Window owner)
        {
            _view.Owner = owner;
            _view.ShowDialog();
        }

        /// <summary>
        /// The window collapses these text blocks until they are given a text.
        /// </summary>
        private static void ShowText(TextBlock textBlock, string text)
        {
            textBlock.Text = text;
            textBlock.Visibility = Visibility.Visible;
        }
    }
}

/*
 * Hosts the About box: once the window's content has first rendered, it opens the About box
 * modally over itself and then closes, which ends the ShowDialog call made from App.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Agilent.Brivivia.Wsl.UI.Dialogs;

namespace Keysight.SignalStudio
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fires once after the first render, when the window has a handle that can own the modal
        /// About box.
        /// </summary>
        protected override void OnContentRendered(System.EventArgs e)
        {
            base.OnContentRendered(e);

            About(this);

            this.Close();
        }

        public void About(System.Windows.Window owner)
        {
            var info = CommandLine.Parse<AboutInfo>(CommandLine.About);
            StaticMethods.ReadConfigurations(info);

            // Assembly.Location is already a plain path, so BuildDate skips the URI conversion
            // here.
            var buildDate = new BuildDate(this.GetType().Assembly.Location);

            //Program name
            string applicationName = info.ApplicationName.Return("N7699C Signal Studio");
            string copyright = info.CopyrightDates.Return(buildDate.Value.Year.ToString());
            Uri imageUri = new Uri("pack://application:,,,/Resources/Images/AboutBox.jpg");
            string version = info.Version.Return(this.GetType().Assembly.GetName().Version.ToString());
            string versionDate = info.VersionDate.Return(string.Empty);
            string releaseDate = info.ReleaseDate.Return(buildDate.MonthAndYear);

            // The version text gets a "Version: " prefix; a supplied Version replaces only the
            // number.
            var aboutBox = new Agilent.Brivivia.Wsl.UI.Dialogs.AboutBox(applicationName, "Version: " + version,
                copyright, imageUri);
            aboutBox.ApplicationNameSubtitle = info.ApplicationNameSubtitle.Return("for Signal Generator");
            aboutBox.YearUpdate = info.YearUpdate.Return(buildDate.Value.Year.ToString());
            // A version date, when given, is shown in the license-information slot; the release
            // date falls back to the link month and year.
            if (!String.IsNullOrEmpty(versionDate)) { aboutBox.ApplicationLicenseInformation = string.Format("Version date: {0}", versionDate); }
            if (!String.IsNullOrEmpty(releaseDate)) { aboutBox.ApplicationReleaseDate = string.Format("Release date: {0}", releaseDate); }

            aboutBox.ShowModal(owner);
        }
    }
}

/*
 * Runs as a short-lived helper process that picks one mode from its command line, acts on it and
 * shuts down. A named manual-reset event links separate runs. A /close run only sets the event. A
 * /splash run shows the splash screen and waits on the event, then closes the splash. A /about run
 * shows the About window owned by its parent process's main window, and a help run prints usage to
 * the launching console. The splashScreen field is created in StartSplash and closed by OnStartup
 * once the wait ends.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using Agilent.Brivivia.Wsl.UI.Dialogs;
using Agilent.Brivivia.Wsl.UI.Interfaces;


namespace Keysight.SignalStudio
{
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Being a named kernel event, it is shared by every process that opens it, so a later
        /// /close run can wake a splash run that is already waiting.
        /// </summary>
        private const string eventName = "Keysight_Splash_Event";

        /// <summary>
        /// Assigned only by StartSplash, so it is null in every mode other than splash.
        /// </summary>
        ISplashScreen splashScreen;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Must come first, because the *Enabled checks below read the static properties that
            // ProcessArgs fills.
            CommandLine.ProcessArgs(e.Args);

            bool createdNew;
            // createdNew is false when another process already created the event, e.g. the main
            // application or a close request that arrived first.
            EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset,
                eventName, out createdNew);

            // Close, Splash, About and Help are exclusive in this order; a close request only
            // signals and never shows anything.
            if (CommandLine.CloseEnabled)
            {
                eventWaitHandle.Set();
            }
            else if (CommandLine.SplashEnabled)
            {
                // When the event already existed, it is set here so the wait below returns
                // straight after the minimum display time rather than waiting for a close request.
                if (!createdNew)
                {
                    eventWaitHandle.Set();
                }

                // The splash is shown before the sleep, so it stays visible during the minimum
                // display time.
                SplashInfo splashInfo = StartSplash();

                int msSplashDisplayTimeDefault;
                // The setting is a string from the command line or app settings, so a missing or
                // non-numeric value gives 1000 ms.
                if (!Int32.TryParse(splashInfo.SplashTimeMS, out msSplashDisplayTimeDefault))
                {
                    msSplashDisplayTimeDefault = 1000; // Default to sensible time.
                }

                // The event is not checked during this sleep, so the splash stays up at least this
                // long even if a close request has already arrived.
                System.Threading.Thread.Sleep(msSplashDisplayTimeDefault);

                // If we're still waiting 30 seconds from now, then stop waiting.
                int msSplashTimeoutDefault;
                // The timeout starts after the sleep, so with both defaults the splash can stay up
                // for 1000 + 30000 = 31000 ms at most.
                if (!Int32.TryParse(splashInfo.SplashTimeoutMS, out msSplashTimeoutDefault))
                {
                    msSplashTimeoutDefault = 30000;
                }
                // The result is ignored: a signal and a timeout both lead to closing the splash.
                eventWaitHandle.WaitOne(msSplashTimeoutDefault, false);

                splashScreen.CloseSplashScreen(false);
            }
            else if (CommandLine.AboutEnabled)
            {
                // The launching process is found through performance counters, and its main window
                // becomes the owner of the About window.
                Process process = StaticMethods.Parent(Process.GetCurrentProcess());

                MainWindow window = new MainWindow();
                // ShowDialog blocks here until MainWindow closes itself after its About box is
                // dismissed.
                StaticMethods.Show(process.MainWindowHandle, window);
            }
            else if (CommandLine.HelpEnabled)
            {
                // The usage text goes to the console of the process that started this helper.
                CommandLine.EnableConsole();
                Console.WriteLine(CommandLine.GetDescriptions());
            }

            // Reached in every mode, including when no known switch was given.
            Shutdown();
        }

        /// <summary>
        /// Fills a SplashInfo from /splash sub-arguments, then from app settings, then from
        /// defaults taken from the build timestamp and assembly version, shows the splash and
        /// returns the info so the caller can read the timing values.
        /// </summary>
        private SplashInfo StartSplash()
        {
            SplashInfo info = CommandLine.Parse<SplashInfo>(CommandLine.Splash);
            StaticMethods.ReadConfigurations(info);

            // CodeBase is a file: URI; BuildDate turns it into a local path before reading the
            // linker timestamp.
            BuildDate buildDate = new BuildDate(typeof(BuildDate).Assembly.GetName().CodeBase);
            DateTime linkDate = buildDate.Value;

            // A model number such as "M1" gives the two-line name "M1\r\nSignal Studio"; without
            // one, SplashProductName is used even if it is null.
            string applicationName = string.IsNullOrEmpty(info.ModelNumber) ? info.SplashProductName : (info.ModelNumber + "\r\nSignal Studio");

            // Return keeps the supplied value unless it is null or empty, so the build year is
            // only a fallback.
            string copyrightDates = info.CopyrightDates.Return(linkDate.Year.ToString());

            splashScreen = SplashScreenClassFactory.CreateSplashScreen(typeof(SignalStudioProductSplashScreen), applicationName, copyrightDates);

            splashScreen.ProductId = info.ProductId.Return("for Signal Generator");

            string version = info.Version.Return(this.GetType().Assembly.GetName().Version.ToString());
            string versionDate = info.VersionDate.Return(string.Empty);
            string releaseDate = info.ReleaseDate.Return(buildDate.MonthAndYear);

            // Builds the default info text; the version-date line appears only when a version date
            // was supplied.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Version: {0}\n", version);
            if (!String.IsNullOrEmpty(versionDate))
            {
                stringBuilder.AppendFormat("Version date: {0}\n", versionDate);
            }
            stringBuilder.AppendFormat("Release date: {0}\n", releaseDate);

            // A supplied AdditionalProductInfo replaces the whole built text, including the
            // version and release lines.
            splashScreen.AdditionalProductInfo = info.AdditionalProductInfo.Return(stringBuilder.ToString());

            string yearUpdate = info.YearUpdate.Return(linkDate.Year.ToString());
            splashScreen.YearUpdate = yearUpdate;

            // Every text color on the splash is set to white.
            splashScreen.AdditionalProductInfoFontColor = System.Windows.Media.Brushes.White;
            splashScreen.AgilentTitleFontColor = System.Windows.Media.Brushes.White;
            splashScreen.ProductIdFontColor = System.Windows.Media.Brushes.White;
            splashScreen.ProductNameFontColor = System.Windows.Media.Brushes.White;
            splashScreen.ProductUrlFontColor = System.Windows.Media.Brushes.White;

            splashScreen.ShowSplashScreen();

            return info;
        }
    }
}

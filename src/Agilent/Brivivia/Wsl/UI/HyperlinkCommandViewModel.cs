using System;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI
{
    /// <summary>
    /// Provides a simple hyperlink model for user.
    /// </summary>
    [DebuggerDisplay("HyperlinkCommandViewModel: DisplayName='{this.DisplayName}'")]
    public partial class HyperlinkCommandViewModel : CommandViewModel
    {
        /// <summary>
        /// Initializes a new instance of the HyperlinkCommandViewModel class.
        /// </summary>
        public HyperlinkCommandViewModel(string displayName, Uri navigateUri)
            : this(displayName, null, navigateUri)
        {
            // Runs after the chained constructor, so null checks here happen only once that
            // constructor has finished.
            ValidateConstructorArguments(displayName, navigateUri);
        }

        /// <summary>
        /// Initializes a new instance of the HyperlinkCommandViewModel class that has a tooltip;
        /// its command opens the URI in the browser.
        /// </summary>
        public HyperlinkCommandViewModel(string displayName, string toolTip, Uri navigateUri)
            : base(displayName, toolTip, new DelegateCommand<object>(notUsed => Navigate(navigateUri)))
        {
            ValidateConstructorArguments(displayName, navigateUri);

            this.NavigateUri = navigateUri;
        }

        static void ValidateConstructorArguments(string displayName, Uri navigateUri)
        {
            if (displayName == null)
                throw new ArgumentNullException("displayName");

            if (navigateUri == null)
                throw new ArgumentNullException("navigateUri");
        }


        public Uri NavigateUri { get; protected set; }


        /// <summary>
        /// Never throws. Any launch failure is reported through Trace.Fail and then swallowed.
        /// </summary>
        internal static void Navigate(Uri navigateUri)
        {
            try
            {
                OperatingSystem osInfo = Environment.OSVersion;
                // Major version 6 or higher starts the URI through the shell, so the user's
                // default browser handles it. Older systems start IExplore.exe directly.
                if (osInfo.Version.Major >= 6)
                {
                    // Running on Vista or Windows 7 - user process is running at a reduced privilege level. Here use the shell for invocation workaround.
                    var startInfo = new System.Diagnostics.ProcessStartInfo
                        {
                            UseShellExecute = true,
                            FileName = navigateUri.ToString()
                        };
                    System.Diagnostics.Process.Start(startInfo);
                }
                else
                {
                    System.Diagnostics.Process.Start("IExplore.exe", navigateUri.ToString());
                }
            }
            catch (Exception ex)
            {
                // The full exception text is included, so the trace shows both the URI and the
                // cause.
                string errorMsg = string.Format("Failed to launch URL {0} - error: {1}", navigateUri, ex);
                Trace.Fail(errorMsg);
            }
        }
    }
}

using System.Windows.Media;

namespace Agilent.Brivivia.Wsl.UI.Interfaces
{
    /// <summary>
    /// A splash screen that runs on its own thread; its members may be called from any thread.
    /// </summary>
    public interface ISplashScreen
    {
        string ProductId { get; set; }
        string AdditionalProductInfo { get; set; }
        string YearUpdate { get; set; }

        Brush AdditionalProductInfoFontColor { get; set; }
        Brush AgilentTitleFontColor { get; set; }
        Brush ProductIdFontColor { get; set; }
        Brush ProductNameFontColor { get; set; }
        Brush ProductUrlFontColor { get; set; }

        void ShowSplashScreen();

        /// <summary>
        /// Closes the splash screen and ends its thread's dispatcher.
        /// </summary>
        /// <param name="waitForClose">true to return only once the window has closed.</param>
        void CloseSplashScreen(bool waitForClose);
    }
}

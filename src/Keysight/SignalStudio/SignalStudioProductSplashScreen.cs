using System.Windows.Controls;

namespace Keysight.SignalStudio
{
    /// <summary>
    /// Placeholder: the product's splash screen content. Its art is not in this project, so the
    /// control is blank.
    /// </summary>
    public class SignalStudioProductSplashScreen : UserControl
    {
    }
}

using System.Windows;

namespace Agilent.Brivivia.Wsl.UI
{
    /// <summary>
    /// The base of the library's windows; a custom chrome skin styles the types that derive from
    /// it directly.
    /// </summary>
    public class AcclWindowBase : Window
    {
    }
}

namespace Agilent.Brivivia.Wsl.UI.Dialogs
{
    /// <summary>
    /// The base of the library's dialog windows.
    /// </summary>
    public class NorvetoDialog : AcclWindowBase
    {
    }
}

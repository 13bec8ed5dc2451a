using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Placeholder: the logo that the About box shows in its footer. Its drawing is art and is not
    /// in this project, so the control is blank.
    /// </summary>
    public class KeysightLogoImage : UserControl
    {
    }
}

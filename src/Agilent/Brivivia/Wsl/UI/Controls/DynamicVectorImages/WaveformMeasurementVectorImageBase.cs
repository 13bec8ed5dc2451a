using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// The base of the measurement and trigger image controls.
    /// </summary>
    public class WaveformMeasurementVectorImageBase : UserControl
    {
    }
}

/*
 * Loads this image control's XAML markup and makes the control the source for its bindings.
 */
using System.Windows.Controls;
using System.Windows;


namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for VoltagePeakToPeakMeasurementImage.xaml
    /// </summary>
    public partial class VoltagePeakToPeakMeasurementImage : WaveformMeasurementVectorImageBase
    {
        public VoltagePeakToPeakMeasurementImage()
        {
            // Builds the element tree declared in XAML; named elements stay null until this call
            // returns.
            this.InitializeComponent();
            this.DataContext = this;
        }
    }
}

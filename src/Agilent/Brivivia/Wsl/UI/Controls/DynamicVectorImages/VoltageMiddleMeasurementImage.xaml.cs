/*
 * Loads this image control's XAML markup and makes the control the source for its bindings.
 */
using System.Windows.Controls;
using System.Windows;


namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for VoltageMiddleMeasurementImage.xaml
    /// </summary>
    public partial class VoltageMiddleMeasurementImage : WaveformMeasurementVectorImageBase
    {
        public VoltageMiddleMeasurementImage()
        {
            this.InitializeComponent();
            // Bindings without an explicit source now read this control's properties instead of an
            // inherited context.
            this.DataContext = this;
        }
    }
}

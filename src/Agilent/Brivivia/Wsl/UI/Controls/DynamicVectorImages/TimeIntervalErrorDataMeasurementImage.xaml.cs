/*
 * Loads this image control's XAML markup and makes the control the source for its bindings.
 */
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TimeIntervalErrorDataMeasurementImage.xaml
    /// </summary>
    public partial class TimeIntervalErrorDataMeasurementImage : DualWaveformMeasurementVectorImageBase
    {
        public TimeIntervalErrorDataMeasurementImage()
        {
            // Builds the element tree declared in XAML; named elements stay null until this runs.
            this.InitializeComponent();
            this.DataContext = this;
        }
    }
}

/*
 * Loads this image control's XAML markup, then makes the control its own binding source.
 */
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for PreshootMeasurementImage.xaml
    /// </summary>
    public partial class PreshootMeasurementImage : WaveformMeasurementVectorImageBase
    {
        public PreshootMeasurementImage()
        {
            this.InitializeComponent();
            // Replaces any inherited data context, so bindings without a source resolve against
            // this instance.
            this.DataContext = this;
        }
    }
}

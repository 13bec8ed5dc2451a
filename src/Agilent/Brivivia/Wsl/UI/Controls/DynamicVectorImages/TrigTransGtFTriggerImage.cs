/*
 * WPF vector image control: the constructor loads the paired markup, then the control becomes the
 * data context for its bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigTransGtFTriggerImage.xaml
    /// </summary>
    public partial class TrigTransGtFTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigTransGtFTriggerImage()
        {
            InitializeComponent();
            // Self-assigning DataContext lets the markup's bindings reach properties inherited
            // from the base class without naming a source.
            this.DataContext = this;
        }
    }
}

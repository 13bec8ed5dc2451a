/*
 * WPF vector image control: the constructor loads the paired markup and sets the control itself as
 * that markup's data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigWindowExitTriggerImage.xaml
    /// </summary>
    public partial class TrigWindowExitTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigWindowExitTriggerImage()
        {
            InitializeComponent();
            // Markup bindings without a source resolve against this control, including properties
            // inherited from the base class.
            this.DataContext = this;
        }
    }
}

/*
 * WPF vector image control: its constructor loads the paired markup, then makes the control its
 * own binding source.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigTVSyncNTriggerImage.xaml
    /// </summary>
    public partial class TrigTVSyncNTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigTVSyncNTriggerImage()
        {
            InitializeComponent();
            // Pointing DataContext at itself lets bindings in the markup read this control's and
            // its base class's properties directly.
            this.DataContext = this;
        }
    }
}

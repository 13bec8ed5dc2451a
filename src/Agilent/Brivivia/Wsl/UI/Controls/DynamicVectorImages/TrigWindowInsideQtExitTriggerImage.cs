/*
 * WPF vector image control that loads its paired markup in the constructor and then acts as the
 * data context for that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigWindowInsideQtExitTriggerImage.xaml
    /// </summary>
    public partial class TrigWindowInsideQtExitTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigWindowInsideQtExitTriggerImage()
        {
            InitializeComponent();
            // With DataContext set to this instance, bindings declared in the markup read this
            // control's and its base class's properties.
            this.DataContext = this;
        }
    }
}

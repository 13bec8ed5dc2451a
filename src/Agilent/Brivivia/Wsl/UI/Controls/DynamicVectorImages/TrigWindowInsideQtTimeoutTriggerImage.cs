/*
 * WPF vector image control whose constructor loads its paired markup and makes the control itself
 * the source those bindings read.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigWindowInsideQtTimeoutTriggerImage.xaml
    /// </summary>
    public partial class TrigWindowInsideQtTimeoutTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigWindowInsideQtTimeoutTriggerImage()
        {
            InitializeComponent();
            // Self-assigning DataContext lets the markup bind to inherited base class properties
            // without naming a binding source.
            this.DataContext = this;
        }
    }
}

/*
 * WPF vector image control that loads its paired markup in the constructor and binds that markup
 * to itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// Interaction logic for TrigTransGtRTriggerImage.xaml
    /// </summary>
    public partial class TrigTransGtRTriggerImage : WaveformMeasurementVectorImageBase
    {
        public TrigTransGtRTriggerImage()
        {
            InitializeComponent();
            // Bindings in the markup have no explicit source, so they resolve against this
            // instance once it is the DataContext.
            this.DataContext = this;
        }
    }
}

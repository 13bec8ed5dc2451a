namespace Agilent.Brivivia.Wsl.UI.Controls.DynamicVectorImages
{
    /// <summary>
    /// The base of the image controls that show two waveforms.
    /// </summary>
    public class DualWaveformMeasurementVectorImageBase : WaveformMeasurementVectorImageBase
    {
    }
}

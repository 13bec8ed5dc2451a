/*
 * Defines a hidden, supported skin fragment whose XAML contains three named buttons; when
 * InitializeComponent loads that XAML, WPF calls Connect, which stores each button in its field.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for BistraExtensionsSkinFragment.xaml
    /// </summary>
    public class BistraExtensionsSkinFragment : Skin, IComponentConnector
    {
        /// <summary>
        /// Set by Connect for connection id 1; stays null until the XAML has been loaded.
        /// </summary>
        internal Button buttonOK;
        internal Button buttonCancel;
        internal Button m_helpButton;
        private bool _contentLoaded;

        public BistraExtensionsSkinFragment() : base("BistraNamedExtensionsSkin", Managers.SkinCategories.Supported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Hidden)
        {}

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/bistraextensionsskinfragment.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Ids 1 to 3 map to the three button fields. If the target is not a Button, the cast
            // throws InvalidCastException. Any other id only sets _contentLoaded, so later
            // InitializeComponent calls do nothing.
            switch (connectionId)
            {
                case 1:
                    buttonOK = (Button)target;
                    return;
                case 2:
                    buttonCancel = (Button)target;
                    return;
                case 3:
                    m_helpButton = (Button)target;
                    return;
                default:
                    _contentLoaded = true;
                    return;
            }
        }
    }
}

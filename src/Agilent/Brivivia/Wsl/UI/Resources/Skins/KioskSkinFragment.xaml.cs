/*
 * Defines the "Kiosk Mode" chrome fragment, marks ChromeSkinFragment as required for it, and loads
 * its XAML into itself when InitializeComponent runs.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for KioskSkinFragment.xaml
    /// </summary>
    public class KioskSkinFragment : Skin, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public KioskSkinFragment() : base("Kiosk Mode", Managers.SkinCategories.Supported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.CustomChrome | Managers.SkinCategories.UserSelectable)
        {
            // Registers ChromeSkinFragment as Required with Descendent merge order. Kiosk Mode
            // therefore depends on Chrome Mode, which registers no relationship back.
            RegisterSkinRelationship(typeof(ChromeSkinFragment), Managers.SkinMergeOrder.Descendent, Managers.SkinCompatibility.Required,
                                     Managers.SkinMiscRelationships.Any, true);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/kioskskinfragment.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

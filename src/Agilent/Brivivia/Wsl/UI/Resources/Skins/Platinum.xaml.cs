/*
 * Defines the skin shown as "Platinum", a supported, user-selectable colour fragment, relates it
 * to BistraSkin, and loads its colour-scheme XAML into itself when InitializeComponent runs.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for Platinum.xaml
    /// </summary>
    public class Platinum : Skin, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public Platinum() : base("Platinum", Managers.SkinCategories.Supported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.Color | Managers.SkinCategories.UserSelectable)
        {
            // Relates this skin to BistraSkin with Denied merge order and NotRecommended
            // compatibility, as Midnight does.
            RegisterSkinRelationship(typeof(BistraSkin), Managers.SkinMergeOrder.Denied, Managers.SkinCompatibility.NotRecommended,
                                     Managers.SkinMiscRelationships.Any, true);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/colorschemes/platinum.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

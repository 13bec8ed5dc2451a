/*
 * Defines the foundational skin named "Bistra", which is also the name UXManager.Initialize()
 * passes by default, and loads its XAML when InitializeComponent runs.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for BistraSkin.xaml
    /// </summary>
    public class BistraSkin : Skin, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public BistraSkin() : base("Bistra", Managers.SkinCategories.Supported | Managers.SkinCategories.Foundational |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.UserSelectable)
        {
            // Ties the Dark colour fragment to this skin with Parent merge order, Optional
            // compatibility and the Color relationship.
            RegisterSkinRelationship(typeof(BistraDark), Managers.SkinMergeOrder.Parent, Managers.SkinCompatibility.Optional,
                                     Managers.SkinMiscRelationships.Color, true);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/bistraskin.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

/*
 * Defines the skin shown as "Dark", a supported, user-selectable colour fragment, registers a
 * relationship to AlvaSkin, and loads its colour-scheme XAML into itself when InitializeComponent
 * runs.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for BistraDark.xaml
    /// </summary>
    public class BistraDark : Skin, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// True once loading has started, so any later InitializeComponent call returns without
        /// loading the XAML a second time.
        /// </summary>
        private bool _contentLoaded;

        public BistraDark() : base("Dark", Managers.SkinCategories.Supported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.Color | Managers.SkinCategories.UserSelectable)
        {
            RegisterSkinRelationship(typeof(AlvaSkin), Managers.SkinMergeOrder.Denied, Managers.SkinCompatibility.NotRecommended,
                                     Managers.SkinMiscRelationships.Any, true);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/colorschemes/bistradark.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

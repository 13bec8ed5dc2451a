/*
 * Defines the skin shown as "Gray", flagged Unsupported yet user-selectable as a colour fragment,
 * relates it to AlvaSkin, and loads its colour-scheme XAML into itself on InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for BistraGray.xaml
    /// </summary>
    public class BistraGray : Skin, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Set before the XAML loads, so repeated or re-entrant InitializeComponent calls return at
        /// once.
        /// </summary>
        private bool _contentLoaded;

        public BistraGray() : base("Gray", Managers.SkinCategories.Unsupported | Managers.SkinCategories.Fragment |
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
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/colorschemes/bistragray.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

/*
 * Defines the supported, user-selectable fragment shown as "Chrome Mode" in the CustomChrome
 * category, with no relationships of its own, and loads its XAML into itself on
 * InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for ChromeSkinFragment.xaml
    /// </summary>
    public class ChromeSkinFragment : Skin, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Guards InitializeComponent so the XAML is loaded at most once per instance.
        /// </summary>
        private bool _contentLoaded;

        public ChromeSkinFragment() : base("Chrome Mode", Managers.SkinCategories.Supported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.CustomChrome | Managers.SkinCategories.UserSelectable)
        {}

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/chromeskinfragment.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

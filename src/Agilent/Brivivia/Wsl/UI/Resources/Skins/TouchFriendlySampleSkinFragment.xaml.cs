/*
 * Defines the "Touch Friendly" fragment, flagged Unsupported but user-selectable, with no colour
 * or chrome category and no relationships of its own, and loads its XAML into itself on
 * InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for TouchFriendlySampleSkinFragment.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class TouchFriendlySampleSkinFragment : Skin, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Set before loading, so later InitializeComponent calls return without reloading.
        /// </summary>
        private bool _contentLoaded;

        public TouchFriendlySampleSkinFragment() : base("Touch Friendly", Managers.SkinCategories.Unsupported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.UserSelectable)
        {}

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/touchfriendlysampleskinfragment.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

/*
 * Defines the "Touch Optimized" fragment, flagged Unsupported but user-selectable, which requires
 * the Touch Friendly fragment and marks AlvaSkin as incompatible, then loads its XAML into itself
 * on InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for TouchOptimizedSampleSkinFragment.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class TouchOptimizedSampleSkinFragment : Skin, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public TouchOptimizedSampleSkinFragment() : base("Touch Optimized", Managers.SkinCategories.Unsupported | Managers.SkinCategories.Fragment |
                               Managers.SkinCategories.Custom | Managers.SkinCategories.UserSelectable)
        {
            // Touch Friendly is Required with Descendent merge order, so this fragment builds on
            // it in the way Kiosk Mode builds on Chrome Mode.
            RegisterSkinRelationship(typeof(TouchFriendlySampleSkinFragment), Managers.SkinMergeOrder.Descendent,
                                     Managers.SkinCompatibility.Required, Managers.SkinMiscRelationships.Any, true);
            // Marks AlvaSkin Incompatible with Denied merge order, which is stricter than the
            // NotRecommended the colour skins use for AlvaSkin.
            RegisterSkinRelationship(typeof(AlvaSkin), Managers.SkinMergeOrder.Denied, Managers.SkinCompatibility.Incompatible,
                                     Managers.SkinMiscRelationships.Any, true);
        }

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/touchoptimizedsampleskinfragment.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

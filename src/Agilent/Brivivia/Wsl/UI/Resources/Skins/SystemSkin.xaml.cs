/*
 * Defines the foundational skin named "System", in the System category rather than Custom, with no
 * relationships, and loads its XAML into itself on InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// Interaction logic for SystemSkin.xaml
    /// </summary>
    public class SystemSkin : Skin, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Keeps InitializeComponent from loading the XAML more than once.
        /// </summary>
        private bool _contentLoaded;

        public SystemSkin() : base("System", Managers.SkinCategories.Supported | Managers.SkinCategories.Foundational |
                               Managers.SkinCategories.System | Managers.SkinCategories.UserSelectable)
        {}

        [DebuggerNonUserCode, GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            var resourceLocater = new System.Uri("/ShowWindow;component/ui/resources/skins/systemskin.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }
    }
}

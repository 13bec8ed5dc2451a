using System;
using System.Windows;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// FontManager is a singleton that installs the library's font resources
    /// </summary>
    public class FontManager
    {
        private static readonly Lazy<FontManager> s_instance = new Lazy<FontManager>(() => { return new FontManager(); });

        /// <summary>
        /// Gets the instance of FontManager.
        /// </summary>
        public static FontManager Instance
        {
            get
            {
                return s_instance.Value;
            }
        }

        private FontManager() { }

        private bool _installed;

        /// <summary>
        /// Merges the font resources into the application resources; later calls do nothing.
        /// </summary>
        public void InstallFontResources()
        {
            if (_installed)
            {
                return;
            }
            _installed = true;

            var fonts = new ResourceDictionary();
            fonts.Source = new Uri("/ShowWindow;component/ui/resources/fonts.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(fonts);
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Agilent.Brivivia.Wsl.UI.Managers;

namespace Agilent.Brivivia.Wsl.UI
{

    /// <summary>
    /// Defines methods and properties to be used to customize the Microsoft WPF UI 
    /// implementation to a shared theme or "look and feel" for .NET applications.  
    /// </summary>
    public static class UXManager
    {
        /// <summary>
        /// Loads the default shared WSA resources - uses the "Bistra" skin.
        /// </summary>
        public static void Initialize()
        {
            Initialize("Bistra");
        }

        /// <summary>
        /// Loads the default shared WSA resources using the given foundational skin name.
        /// </summary>
        public static void Initialize(string defaultSkinName)
        {
            // Whitespace-only names are rejected as well as null and empty ones.
            if (string.IsNullOrWhiteSpace(defaultSkinName))
            {
                throw new ArgumentException("Argument cannot be empty or null", "defaultSkinName");
            }

            // The skin is set before fonts and screen bounds are updated, so a failure in setting
            // the skin stops the later steps.
            SkinManager.Instance.FoundationalSkin = defaultSkinName;
            FontManager.Instance.InstallFontResources();
            // Updates the stored virtual desktop rectangle as the last step of start-up.
            ScreenManager.UpdateVirtualDesktopRect();
        }

        /// <summary>
        /// All the different color schemes supported by the UXManager.  These are resource dictionaries 
        /// of KnownBrushes and their corresponding colors that can over-ride the default "look" defined 
        /// in the form factor resource dictionaries.
        /// </summary>
        public static ReadOnlyCollection<string> ColorSchemeNames {
            get
            {
                // Inclusive matching with Supported, Color and UserSelectable; Gray is Unsupported
                // and so is not listed.
                return SkinManager.Instance.FindSkinNames(SkinCategories.Supported | SkinCategories.Color | SkinCategories.UserSelectable, SkinMatchingModes.Inclusive);
            }
        }

        /// <summary>
        /// This is the currently selected color scheme name.  It will default to what ever the default is
        /// for this form factor, if none has been explicitly set.
        /// </summary>
        public static string ColorScheme {
            get { return SkinManager.Instance.ColorSkinFragment; }
            // Assigning changes the active colour fragment straight away through SkinManager.
            set { SkinManager.Instance.ColorSkinFragment = value; }
        }

        /// <summary>
        /// These are the standard form factor skins that are supported by the UXManager.
        /// </summary>
        public static ReadOnlyCollection<string> SkinNames
        {
            // Inclusive matching with Supported, Foundational and UserSelectable, so fragments and
            // hidden skins are left out.
            get { return SkinManager.Instance.FindSkinNames(SkinCategories.Supported | SkinCategories.Foundational | SkinCategories.UserSelectable, SkinMatchingModes.Inclusive); }
        }

        /// <summary>
        /// This is the current form factor skin.
        /// </summary>
        public static string Skin {
            get { return SkinManager.Instance.FoundationalSkin; }
            // The same property that Initialize sets, so assigning here changes the foundational
            // skin after start-up.
            set { SkinManager.Instance.FoundationalSkin = value; }
        }

        /// <summary>
        /// These are the special Ambient form factor skins that are supported by the UXManager.
        /// </summary>
        public static ReadOnlyCollection<string> AmbientSkinNames
        {
            get { 
                // Not mode returns names that carry none of these flags, which leaves supported,
                // non-colour, visible fragments such as Chrome Mode and Kiosk Mode.
                return SkinManager.Instance.FindSkinNames(SkinCategories.Unsupported | SkinCategories.Foundational | SkinCategories.Color | SkinCategories.Hidden, SkinMatchingModes.Not); 
            }
        }

        /// <summary>
        /// This method allows an Ambient form factor dictionary to be turned On or Off.
        /// </summary>
        public static void ToggleAmbientSkin(string fragment, bool active)
        {
            // The name is passed through unchecked; SkinManager decides what happens for an
            // unknown name.
            SkinManager.Instance.SkinFragment(fragment, active);
        }
    }

}

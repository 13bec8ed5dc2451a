using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Agilent.Brivivia.Wsl.UI.Resources.Skins;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// SkinManager is a singleton that holds the registered skins
    /// and switches the ones merged into the application resources
    /// </summary>
    public class SkinManager
    {
        private static SkinManager s_instance;

        /// <summary>
        /// Gets the instance of SkinManager. The skins are added once the instance is stored,
        /// because verifying a skin looks up its relationships through this property.
        /// </summary>
        public static SkinManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new SkinManager();
                    s_instance.AddSkins();
                }
                return s_instance;
            }
        }

        private readonly List<Skin> _skins = new List<Skin>();

        private SkinManager() { }

        /// <summary>
        /// Colour schemes are added before the foundational skins that name them, and a dependency
        /// before the fragment that requires it. A skin that fails its preload check is left out.
        /// </summary>
        private void AddSkins()
        {
            var skins = new Skin[]
            {
                new BistraDark(), new BistraLight(), new BistraGray(), new Midnight(), new Platinum(),
                new BistraSkin(), new SystemSkin(),
                new ChromeSkinFragment(), new KioskSkinFragment(), new BistraExtensionsSkinFragment(),
                new TouchFriendlySampleSkinFragment(), new TouchOptimizedSampleSkinFragment()
            };

            foreach (Skin skin in skins)
            {
                if (skin.VerifyPreloadedSkin())
                {
                    _skins.Add(skin);
                }
            }
        }

        /// <summary>
        /// Returns the registered instance of exactly the given type, or null.
        /// </summary>
        public Skin FindSkinInstance(Type skinType)
        {
            return _skins.FirstOrDefault(skin => skin.GetType() == skinType);
        }

        /// <summary>
        /// Returns the registered skins that match the category mask under the mode, in
        /// registration order.
        /// </summary>
        public ReadOnlyCollection<Skin> FindSkinInstances(SkinCategories categoryMask, SkinMatchingModes mode)
        {
            return _skins.Where(skin => skin.IsSkinCategory(categoryMask, mode)).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<string> FindSkinNames(SkinCategories categoryMask, SkinMatchingModes mode)
        {
            return FindSkinInstances(categoryMask, mode).Select(skin => skin.Name).ToList().AsReadOnly();
        }

        /// <summary>
        /// Gets or sets the name of the active foundational skin; null when none is active.
        /// </summary>
        public string FoundationalSkin
        {
            get { return ActiveSkinName(SkinCategories.Foundational); }
            set { SwitchSkin(SkinCategories.Foundational, value); }
        }

        /// <summary>
        /// Gets or sets the name of the active colour scheme; null when none is active.
        /// </summary>
        public string ColorSkinFragment
        {
            get { return ActiveSkinName(SkinCategories.Color); }
            set { SwitchSkin(SkinCategories.Color, value); }
        }

        /// <summary>
        /// Merges or unmerges the registered fragment of the given name.
        /// </summary>
        public void SkinFragment(string name, bool active)
        {
            Skin skin = FindSkin(SkinCategories.Fragment, name);
            if (active)
            {
                skin.Merge();
            }
            else
            {
                skin.Unmerge();
            }
        }

        private Skin FindActiveSkin(SkinCategories category)
        {
            return FindSkinInstances(category | SkinCategories.Active, SkinMatchingModes.Inclusive).FirstOrDefault();
        }

        private string ActiveSkinName(SkinCategories category)
        {
            Skin skin = FindActiveSkin(category);
            return skin == null ? null : skin.Name;
        }

        private Skin FindSkin(SkinCategories category, string name)
        {
            Skin skin = FindSkinInstances(category, SkinMatchingModes.Inclusive).FirstOrDefault(s => s.Name == name);
            if (skin == null)
            {
                throw new ArgumentException(string.Format("No registered skin of category {0} is named \"{1}\"", category, name), "name");
            }
            return skin;
        }

        /// <summary>
        /// Replaces the active skin of the category with the named one. When the merge does not
        /// succeed and the user declines to proceed, the previous skin is merged back.
        /// </summary>
        private void SwitchSkin(SkinCategories category, string name)
        {
            Skin skin = FindSkin(category, name);
            Skin previous = FindActiveSkin(category);
            if (skin == previous)
            {
                return;
            }

            if (previous != null)
            {
                previous.Unmerge();
            }

            SkinMergeStatus status = skin.Merge();
            if (status != SkinMergeStatus.Success)
            {
                string msg = string.Format("Merging the skin \"{0}\" ended with the status {1}", name, status);
                if (!UserUIErrorHandling.ProceedRequested(msg) && previous != null)
                {
                    previous.Merge();
                }
            }
        }
    }
}

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    /// <summary>
    /// A foundational skin that the Bistra colour schemes and the touch optimized fragment deny
    /// merging with. It is not registered with the SkinManager.
    /// </summary>
    public class AlvaSkin : Skin
    {
        public AlvaSkin() : base("Alva", Managers.SkinCategories.Unsupported | Managers.SkinCategories.Foundational |
                               Managers.SkinCategories.Custom)
        {}
    }
}

namespace Agilent.Brivivia.Wsl.UI.Resources.Skins
{
    using System.IO;

    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Agilent.Brivivia.Wsl.UI.Managers;
    using System.Linq;
    using System;
    using System.ComponentModel;

    using System.Diagnostics;
    using System.Windows.Threading;
    using System.Reflection;

    /// <summary>
    /// <para>
    /// The is the baseclass for all skins. Skins are WPF style specific objects (a.k.a ambient property
    /// providers) for the loadable assemblies that encompass the core MAUI architecture
    /// </para>
    /// <para>
    /// Skins give High level guidance (coarse control) styling (look &amp; feel) of loadable assemblies of the MAUI architecture. 
    /// They are typically specialized dictionaries that contain predefined styles (to be implicitly applied to any controls or visual elements
    /// contained within the loadable assemblies) and resource values (such as brushes, colors and dimensions) that define how 
    /// the skin's overriden styles are to be rendered.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Skins contained within loadable assemblies that provide default control style settings; hence implicit style targets should never 
    /// use the Designer's definition of the skin (overriding the default runtime implementation) nor use a non-subset of the 
    /// defaults (when using the non Designer definition). If a skin is allowed by UX design to override any of the default settings through 
    /// the Designer's skin markup then ideal implementation would use the default runtime implementation's set as a "mixin" of 
    /// known skin settings: thus adding or overriding the default to its own need. You may wish to visit the UX design goals 
    /// regarding this matter to obtain know how many and specificically which elements are designed to provide such behavior. For the most part these will be "coarse" level entities such as: colors, brushes, fonts, and of course images.
    /// </remarks>
    public class Skin : ResourceDictionary, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// A skin class re-declares IComponentConnector, so that its own public InitializeComponent,
        /// which loads its XAML, is the one that <see cref="Initialize"/> calls; these do nothing.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.InitializeComponent() { }

        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) { }

        /// <summary>
        /// Initializes a new instance of the Skin class
        /// </summary>
        /// <param name="name">Name of the skin. This is a unique identifier</param>
        /// <param name="category">The skin category settings: allows QA software to mocify this value and allows the skin author
        /// to initialize this type in their own style/skin dictionary 
        /// </param>
        public Skin(string name, SkinCategories category)
        {
            this.Name = name;
            this.Category = category;

            // The reference count starts at zero, and Merge and Unmerge change it. Zero means the
            // skin is not in the application dictionary.
            this._mergecount = 0;

            _skinRelationships = new Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>>();
            _skinCategoryRelationships = new Dictionary<SkinCategories, Tuple<SkinCompatibility, SkinCategoryPermutations>>();

            // ConfigureSkin runs inside the constructor, after Name and Category are set and both
            // relationship maps exist, because it reads Category and writes the category map.
            this.ConfigureSkin();
        }

        private readonly Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>> _skinRelationships;
        private readonly Dictionary<SkinCategories, Tuple<SkinCompatibility, SkinCategoryPermutations>> _skinCategoryRelationships;
        private int _mergecount;

        /// <summary>
        /// Configure this skin with some 'out of the box' behaviors.
        /// </summary>
        protected void ConfigureSkin()
        {
            // A System skin is registered as incompatible with the Custom category, and a Custom
            // skin with System, so skins from the two families refuse to merge side by side.
            if (this.IsSkinCategory(SkinCategories.System, SkinMatchingModes.Inclusive))
                this.RegisterSkinCategoryRelationship(SkinCategories.Custom, SkinCompatibility.Incompatible);

            if (this.IsSkinCategory(SkinCategories.Custom, SkinMatchingModes.Inclusive))
                this.RegisterSkinCategoryRelationship(SkinCategories.System, SkinCompatibility.Incompatible);

            // Active and Inactive are reserved for the runtime. A constructor category that
            // includes either one is reported, and then ModifyDynamicSkinCategories below
            // overwrites the state anyway.
            if (
                this.IsSkinCategory(SkinCategories.Active, SkinMatchingModes.Inclusive) ||
                this.IsSkinCategory(SkinCategories.Inactive, SkinMatchingModes.Inclusive))
            {
                string msg = "Improperly configured skin: Skins cannot be marked with the \"Active\" or \"Inactive\" categories. The runtime determines this state depending on if the skin is currently being employed";
                UserUIErrorHandling.ProceedRequested(msg);
            }

            // Every new skin starts Inactive. Only a successful merge turns it Active.
            this.ModifyDynamicSkinCategories(SkinCategories.Inactive);
        }

        /// <summary>
        /// Called just prior to <see cref="Skin.Initialize()"/>; skin authors can override this method to provide 
        /// a deeper skin load verification. This allows 'rigoroud' checks and assertions that the skin is properly formed. This is suggested for QA builds of the software.
        /// For release builds of software, the QA builds should be tested and approved by Q.A first, the Assert's have tio be nutralized though as 
        /// it will kill the running application. This is done in a Prep Build process and Releasse build.
        /// </summary>
        /// <returns>Returns 'true' if pre installation checks have passed, or False otherwise</returns>
        public virtual bool VerifyPreloadedSkin()
        {
            // Each mutually exclusive pair of categories is reported on its own. Verification
            // stops only when the handler declines to proceed, and otherwise it goes on to the
            // next check.
            if (
                this.IsSkinCategory(SkinCategories.Supported, SkinMatchingModes.Inclusive) &&
                this.IsSkinCategory(SkinCategories.Unsupported, SkinMatchingModes.Inclusive))
            {
                string msg = "Improperly configured skin: Skins cannot be marked with both the  \"Supported\" and \"Unsupported\" categories. They are mutually exclusive";
                if (!UserUIErrorHandling.ProceedRequested(msg))
                    return false;
            }

            if (
                this.IsSkinCategory(SkinCategories.Foundational, SkinMatchingModes.Inclusive) &&
                this.IsSkinCategory(SkinCategories.Fragment, SkinMatchingModes.Inclusive))
            {
                string msg = "Improperly configured skin: Skins cannot be marked with both the  \"Foundational\" and \"Fragment\" categories. They are mutually exclusive";
                if (!UserUIErrorHandling.ProceedRequested(msg))
                    return false;
            }

            if (
                this.IsSkinCategory(SkinCategories.System, SkinMatchingModes.Inclusive) &&
                this.IsSkinCategory(SkinCategories.Custom, SkinMatchingModes.Inclusive))
            {
                string msg = "Improperly configured skin: Skins cannot be marked with both the  \"System\" and \"Custom\" categories. They are mutually exclusive";
                if (!UserUIErrorHandling.ProceedRequested(msg))
                    return false;
            }
            if (
                this.IsSkinCategory(SkinCategories.UserSelectable, SkinMatchingModes.Inclusive) &&
                this.IsSkinCategory(SkinCategories.Hidden, SkinMatchingModes.Inclusive))
            {
                string msg = "Improperly configured skin: Skins cannot be marked with both the  \"UserSelectable\" and \"Hidden\" categories. They are mutually exclusive";
                if (!UserUIErrorHandling.ProceedRequested(msg))
                    return false;
            }

            // Verify (as good as we can) that foundational-custom skins have an associated skin with
            // the "color" category, among dependencies (under mode settings)
            if (this.IsSkinCategory(SkinCategories.Foundational | SkinCategories.Custom, SkinMatchingModes.Inclusive))
            {
                bool foundcolor = false;
                Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>> all;
                // Only merge-reachable relationships are searched, both direct ones and those
                // reached through related skin instances that are already registered with the
                // manager.
                all =
                    this.FindMatchingSkinRelationships(
                        SkinMergeOrder.Any,
                        SkinCompatibility.Any,
                        SkinMiscRelationships.Any,
                        SkinMatchingModes.TraverseMergeRelationships);

                foreach (var pair in all)
                {
                    // A registered instance is judged by its own Color category. When no instance
                    // is registered yet, the Color flag on the relationship entry stands in for
                    // it, so a color scheme can be declared before its skin is added.
                    var skin = SkinManager.Instance.FindSkinInstance(pair.Key);
                    if (skin != null)
                    {
                        if (skin.IsSkinCategory(SkinCategories.Color, SkinMatchingModes.Inclusive))
                        {
                            foundcolor = true;
                            break;
                        }
                    }
                    else
                    {
                        if (pair.Value.Item3.HasFlag(SkinMiscRelationships.Color))
                        {
                            foundcolor = true;
                            break;
                        }
                    }
                }
                if (!foundcolor)
                {
                    string msg = "Improperly configured skin: Every custom foundational skin (or one of its registerted dependee foundational skins) has to have a registered default color scheme associated with it\n\n" +
                        "Please register a default color scheme for this foundational skin (or for one of its foundational skin dependencies) with a call to RegisterSkinRelationship()\n\n" +
                        "If you have already done so you might check to see if the color scheme and/or dependency foundational skin has been registered (using the AddSkin API) with the system before this skin so that system is aware of it at the time the query happens";
                    if (!UserUIErrorHandling.ProceedRequested(msg))
                        return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Called by Skin Factory or any skin inheritor after the skin looks loaded to do a cursory check to make sure the skin has
        /// some basic configuration: however these checks are only related to skin XAML resource content and not code-behind resource content
        /// </summary>
        /// <returns>Returns 'true' if pre installation checks have passed, or False otherwise</returns>
        public virtual bool VerifyLoadedSkin()
        {
            // Only skins marked CustomChrome are checked. Other skins always pass.
            if (this.IsSkinCategory(SkinCategories.CustomChrome, SkinMatchingModes.Inclusive))
            {
                bool foundValidCustomChrome = false;
                // Only resources keyed by a Type are looked at. These are the implicit styles for
                // window types.
                foreach (object key in this.Keys)
                {
                    Type keytype = key as Type;
                    // Only types whose immediate base class is AcclWindowBase are considered, so
                    // styles for deeper subclasses are ignored.
                    if (keytype != null && keytype.BaseType.Equals(typeof(AcclWindowBase)))
                    {
                        Style style = this[keytype] as Style;
                        if (HasProperCustomChromeXAML(style))
                        {
                            foundValidCustomChrome = true;
                            break;
                        }
                    }
                }

                if (!foundValidCustomChrome)
                {
                    string msg = "Incorrectly configured skin: Skins that are marked" +
                        " with the \"CustomChrome\" category must have the WindowStyle property" +
                        " set to \"None\" of at least one AcclWindowBase type style that they must  " +
                        "provide. This means the MS bordering has been \"lopped off\" and we are providing it";
                    if (!UserUIErrorHandling.ProceedRequested(msg))
                        return false;
                }
            }

            return true;
        }
          
        /// <summary>
        /// Helper method to verify that a custom chrome skin style (or one of its base styles) sets the window style to none. <see cref="VerifyLoadedSkin"/>
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        static bool
            HasProperCustomChromeXAML(Style style)
        {
            if (style == null) return false;

            foreach (Setter setter in style.Setters)
            {
                // A setter passes only when the property is Window.WindowStyle and the value is
                // WindowStyle.None.
                if (setter.Property.Equals(Window.WindowStyleProperty) &&
                    System.Windows.WindowStyle.None.Equals(setter.Value))
                {
                    return true;
                }
            }
            return HasProperCustomChromeXAML(style.BasedOn);
        }
        /// <summary>
        /// Initialize this instance. Allows derived instances to do custom initialization; known skin's provide their resources within 
        /// the xaml markup hence don't do any custom initialization nor handle any initialization event triggers.
        /// </summary>
        /// <remarks>
        /// Can't register loaded since we don't have a hwindow target to register the event handler. Maybe one day we can but what Window should 
        /// you listen too?? the point on the Skin is to provide resources: hence the windows it's specific for (custom chrome) if any, then handles that.
        /// </remarks>
        /// <example>
        /// protected override void Initialize()
        ///{
        ///    base.Initialize();
        ///    // default style-based font command settings;
        ///    double value = (double)(TryFindResource(AcclCommandBase.FontSizeIncreaseKey) ?? 0.125);
        ///    AcclCommandBase.FontSizeIncreaseCommand.GlobalValue = value;
        ///    AcclCommandBase.FontSizeDecreaseCommand.GlobalValue = value;
        ///}
        /// </example>
        protected virtual void Initialize()
        {
            ((System.Windows.Markup.IComponentConnector)this).InitializeComponent();

            // This is too late; can't abort prior results of the merge hence subsequent instances 
            // tainted.
            this.VerifyLoadedSkin();
        }

        /// <summary>
        /// Skin instance name
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Skin punch list categories this instance represents
        /// </summary>
        public SkinCategories Category { get; set; }

        /// <summary>
        /// Modifies the skin's type category specifically those in the dynamic range (Active, or Inactive)
        /// </summary>
        /// <param name="categories">Skin type mask OR'ed specific skin types in the dynamic range</param>        
        public void ModifyDynamicSkinCategories(SkinCategories categories)
        {
            // Values ordered below Active are rejected, so only the dynamic range can be set here.
            // A mask made up of static categories is reported and leaves Category unchanged.
            if (categories < SkinCategories.Active)
            {
                string msg = "Incompatible skin category: Only skin categories in the dynamic range (Active, or Inactive) can be modified at runtime. This skin category will not be updated";
                UserUIErrorHandling.ProceedRequested(msg);
                return;
            }
            // Each branch clears the opposite flag, so Active and Inactive are never both set
            // afterwards.
            if (categories.HasFlag(SkinCategories.Inactive))
            {
                this.Category &= ~SkinCategories.Active;
                this.Category |= SkinCategories.Inactive;
            }
            // If a mask holds both flags, this branch runs second, so the skin ends up Active.
            if (categories.HasFlag(SkinCategories.Active))
            {
                this.Category &= ~SkinCategories.Inactive;
                this.Category |= SkinCategories.Active;
            }
        }
        //
        // Summary:
        //     Provides APIs for categorization of Skin Categories and their enumerated user
        //     selectable properties.
        //
        // Parameters:
        //   categoryMask:
        //     mask on what to test; can be multiple categories 
        //
        //   mode:
        //     mask on basis of OR or AND; Any incoming 1 bits will be copied
        //     to output; Not incoming 1 bit (for a category) does not participate: hence allowed to be 0 or 1.
        //
        // Returns:
        //     true on condition satisfied for the given matching bits pattern or false otherwise. If categoryMask 
        //     is set to none: this function returns false; that is attempting to match on any instance of no categories is a 
        //     malformed predicate
        //
        //
        public bool IsSkinCategory(SkinCategories categoryMask = SkinCategories.Any, SkinMatchingModes mode = SkinMatchingModes.Inclusive)
        {
            // An empty mask is a malformed predicate and always fails, even in Not mode.
            if (categoryMask == 0)
                return false;

            // A mask that includes Any matches every skin, whatever the mode.
            if (categoryMask.HasFlag(SkinCategories.Any))
                return true;

            // Modes are tried in a fixed order: Exclusive, then Inclusive, then Not, then Any.
            // When a mode value carries several of these flags, the first one in that order
            // decides the result.
            if (mode.HasFlag(SkinMatchingModes.Exclusive))
            {
                // Exclusive needs an exact match of the whole category set, including the runtime
                // Active or Inactive flag. For example, a skin with System|Inactive does not match
                // a mask of System alone.
                return (this.Category == categoryMask);
            }
            else if (mode.HasFlag(SkinMatchingModes.Inclusive))
            {
                // Inclusive needs every bit of the mask. For example, a skin with System|Inactive
                // matches a mask of System but not System|Color.
                return ((this.Category & categoryMask) == categoryMask);
            }
            else if (mode.HasFlag(SkinMatchingModes.Not))
            {
                // Not succeeds only when the skin shares no bit with the mask.
                return ((this.Category & categoryMask) == 0);
            }
            else if (mode.HasFlag(SkinMatchingModes.Any))
            {
                return ((this.Category & categoryMask) != 0);
            }
            // A mode with none of the four matching flags never matches.
            return false;
        }
       
        /// <summary>
        /// Accessor to read <see cref="Skin._skinRelationships"/> member
        /// </summary>
        public Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>> SkinRelationships
        {
            get
            {
                return (this._skinRelationships);
            }
        }
        /// <summary>
        /// Accessor to read <see cref="Skin._skinCategoryRelationships"/> member
        /// </summary>
        public Dictionary<SkinCategories, Tuple<SkinCompatibility, SkinCategoryPermutations>> SkinCategoryRelationships
        {
            get
            {
                return (this._skinCategoryRelationships);
            }
        }

        //
        // Summary:
        //     Bulk Query API to find any skin in this instance's relationship tree with a compatibility setting <param name="compatibility"/>. 
        //     Note this uses a default return matching mode of "Inclusive"
        //
        // Parameters:
        //   compatibility:
        //     mask to find any skins that match
        //
        //
        //
        // Returns:
        //    dictionary of predicate matching skins as keys. 
        //
        public Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>>
            FindMatchingSkinRelationships(SkinCompatibility compatibility)
        {
            return this.FindMatchingSkinRelationships(SkinMergeOrder.Any, compatibility, SkinMiscRelationships.Any, SkinMatchingModes.Inclusive);
        }

        //
        // Summary:
        //     Bulk Query API to find any skin in this instance's relationship tree with a compatibility setting <param name="order"/>. 
        //     Note this uses a default return matching mode of "Inclusive"
        //
        // Parameters:
        //   order:
        //     mask to find any skins that match
        //
        //
        //
        // Returns:
        //    dictionary of predicate matching skins as keys. 
        //
        public Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>>
            FindMatchingSkinRelationships(SkinMergeOrder order)
        {
            return this.FindMatchingSkinRelationships(order, SkinCompatibility.Any, SkinMiscRelationships.Any, SkinMatchingModes.Inclusive);
        }

        //
        // Summary:
        //     Bulk Query API to find any skin in this instance's relationship tree with a compatibility setting <param name="compatibility"/>. 
        //
        // Parameters:
        //   compatibility:
        //     mask to find any skins that match
        //
        //  mode:
        //     mask on basis of OR or AND; Any incoming 1 bits will be copied
        //     to output; Not incoming 1 bit (for a category) does not participate: hence allowed to be 0 or 1.
        //
        // Returns:
        //    dictionary of predicate matching skins as keys.
        //
        public Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>>
            FindMatchingSkinRelationships(SkinMergeOrder order, SkinCompatibility compatibility, SkinMiscRelationships misc, SkinMatchingModes mode)
        {
            // A relationship matches when it satisfies order, compatibility and misc under the
            // mode, and then any matches found in related skins are added as well.
            var matching = new Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>>();
            foreach (var pair in this.SkinRelationships)
            {
                // NonTraversable and TwoWay are not matching modes, so they are removed before
                // HasSkinRelationship is called. If no matching mode is left, Inclusive is added so
                // there is still a predicate to match on.
                SkinMatchingModes validmode = mode &
                    ~SkinMatchingModes.NonTraversable &
                    ~SkinMatchingModes.TwoWay;
                if ((validmode & (SkinMatchingModes.Exclusive | SkinMatchingModes.Inclusive | SkinMatchingModes.Not | SkinMatchingModes.Any)) == SkinMatchingModes.None) // some match mode must apply 
                    validmode |= SkinMatchingModes.Inclusive; // do a minimal 'any degree of separation'

                // When traversing merge relationships, entries that are not merge-eligible
                // (Incompatible, Denied or unrelated) are skipped completely.
                if (mode.HasFlag(SkinMatchingModes.TraverseMergeRelationships))
                    if (!this.HasMergeRelationship(pair.Key))
                        continue;

                if (this.HasSkinRelationship(pair.Key, order, compatibility, misc, validmode))
                {
                    if (!matching.ContainsKey(pair.Key))
                        matching.Add(pair.Key, pair.Value);
                }
            }
            // Matches from related skins are gathered after the direct ones, so direct entries go
            // into the result first.
            this.FindMatchingSkinRelationshipsByTraversingRelationshipsTree(order, compatibility, misc, mode, ref matching);
            return matching;
        }

        /// <summary>
        /// Implements <see cref="Skin.FindMatchingSkinRelationships(SkinMergeOrder, SkinCompatibility, SkinMiscRelationships, SkinMatchingModes)"/> 
        /// by kicking off a recursive depth first search algorithm through this skin instance SkinRelationships member. 
        /// </summary>
        /// <param name="order"></param>
        /// <param name="compatibility"></param>
        /// <param name="misc"></param>
        /// <param name="mode"></param>
        /// <param name="matching"></param>
        private void FindMatchingSkinRelationshipsByTraversingRelationshipsTree(SkinMergeOrder order, SkinCompatibility compatibility, SkinMiscRelationships misc, SkinMatchingModes mode, ref Dictionary<Type, Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>> matching)
        {
            foreach (var pair in this.SkinRelationships)
            {
                // TraverseRelationships follows every related skin, while
                // TraverseMergeRelationships follows only merge-eligible ones. With neither flag
                // set, only the direct relationships are returned.
                if ((mode.HasFlag(SkinMatchingModes.TraverseMergeRelationships) && this.HasMergeRelationship(pair.Key)) ||
                    mode.HasFlag(SkinMatchingModes.TraverseRelationships))
                {
                    // Related types with no registered instance cannot be searched further and are
                    // skipped without error.
                    Skin skin = SkinManager.Instance.FindSkinInstance(pair.Key);
                    if (skin != null)
                    {
                        var foundAll =
                                skin.FindMatchingSkinRelationships(
                                    order,
                                    compatibility,
                                    misc,
                                    mode);

                        foreach (var found in foundAll)
                        {
                            if (!matching.ContainsKey(found.Key))
                                matching.Add(found.Key, found.Value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Query API to simply determines if this skin instance has any relationship to any skin
        /// </summary>
        /// <param name="skin">the skin to query</param>
        /// <returns>true if any merge dependency or compatible relationship exists with the given skin</returns>
        public bool HasSkinRelationship(Type skin)
        {
            return this.HasSkinRelationship(skin, SkinMergeOrder.Any, SkinCompatibility.Any, SkinMiscRelationships.Any);
        }
        /// <summary>
        /// Query API to simply determines if this skin instance has any relationship of the given order to any skin
        /// </summary>
        /// <param name="skin">the skin to query</param>
        /// <param name="order">the skin to query for existence; mask allowed </param>
        /// <returns>true if any merge dependency or compatible relationship exists with the given skin</returns>
        public bool HasSkinRelationship(Type skin, SkinMergeOrder order)
        {
            return this.HasSkinRelationship(skin, order, SkinCompatibility.Any, SkinMiscRelationships.Any);
        }
        /// <summary>
        /// Query API to simply determines if this skin instance has any relationship with the given containing compatibility to any skin
        /// </summary>
        /// <param name="skin">the skin to query</param>
        /// <param name="compatibility">the compatibility to query for existence; mask allowed</param>
        /// <returns>true if any merge dependency or compatible relationship exists with the given skin</returns>
        public bool HasSkinRelationship(Type skin, SkinCompatibility compatibility)
        {
            return this.HasSkinRelationship(skin, SkinMergeOrder.Any, compatibility, SkinMiscRelationships.Any);
        }
        //
        // Summary:
        //     Query API to simply determines if this skin instance has any relationship with the given containing compatibility;
        //     match mode allows OR or AND semantics to be used across masking of:order, compatibility and misc
        //
        // Parameters:
        //   skin:
        //     the skin to query 
        //
        //   order:
        //     the order to query for existence; 
        //
        //   compatibility:
        //     the compatibility to query for existence; 
        //
        //   mode:
        //     mask on basis of OR or AND; Any incoming 1 bits will be copied
        //     to output; Not incoming 1 bit (for a category) does not participate: hence allowed to be 0 or 1.
        
        // Returns:
        //     true if any merge dependency or compatible relationship exists with the given skin.
        public bool HasSkinRelationship(Type skin, SkinMergeOrder order, SkinCompatibility compatibility, SkinMiscRelationships misc, SkinMatchingModes mode = SkinMatchingModes.Inclusive)
        {
            // Comparing a skin with itself always returns false, so a skin never counts as related
            // to itself.
            Skin input = SkinManager.Instance.FindSkinInstance(skin);
            if (this.Equals(input))
                return false;

            bool match = false;

            if (this.SkinRelationships.ContainsKey(skin))
            {
                Tuple<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships> skinInfo = this.SkinRelationships[skin];
                // Order and compatibility are always compared by equality, with Any as a wildcard.
                // The mode changes only the misc test: equality for Exclusive, all requested bits
                // for Inclusive, or any shared bit for Any.
                if (mode.HasFlag(SkinMatchingModes.Exclusive))
                    match = (order == SkinMergeOrder.Any || skinInfo.Item1 == order) &&
                           (compatibility == SkinCompatibility.Any || skinInfo.Item2 == compatibility) &&
                           (misc == SkinMiscRelationships.Any || skinInfo.Item3 == misc);
                else if (mode.HasFlag(SkinMatchingModes.Inclusive))
                    match = (order == SkinMergeOrder.Any || skinInfo.Item1 == order) &&
                           (compatibility == SkinCompatibility.Any || skinInfo.Item2 == compatibility) &&
                           (misc == SkinMiscRelationships.Any || skinInfo.Item3.HasFlag(misc));
                else if (mode.HasFlag(SkinMatchingModes.Any))
                    match = (order == SkinMergeOrder.Any || skinInfo.Item1 == order) &&
                           (compatibility == SkinCompatibility.Any || skinInfo.Item2 == compatibility) &&
                           (misc == SkinMiscRelationships.Any || (skinInfo.Item3 & misc) != 0);
                

                if (match)
                    return true;
            }

            // Category relationships and traversal need the other skin's instance, so an
            // unregistered type can match only through a direct entry.
            if (input != null)
            {
                // check category rel tree: helps to find the Skin.Compatible* references..
                foreach (var pair in this.SkinCategoryRelationships)
                {
                    // A category relationship applies when the other skin shares at least one bit
                    // with its key. This is how the System and Custom rules from ConfigureSkin
                    // take effect.
                    if ((input.Category & pair.Key) != SkinCategories.None)
                    {
                        // Order and misc are not considered for category relationships; only
                        // compatibility is checked.
                        if (compatibility.HasFlag(SkinCompatibility.Any) || pair.Value.Item1 == compatibility)
                        {
                            return true;
                        }
                    }
                }

                // This recursion asks whether this skin relates to the other skin's merge-eligible
                // relationships, so a relationship can be found at any depth.
                if (mode.HasFlag(SkinMatchingModes.TraverseMergeRelationships))
                {
                    foreach (var skinkey in input.SkinRelationships.Keys)
                    {
                        if (this.HasMergeRelationship(skinkey))
                        {
                            if (this.HasSkinRelationship(skinkey, order, compatibility, misc, mode))
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (mode.HasFlag(SkinMatchingModes.TraverseRelationships))
                {
                    foreach (var skinkey in input.SkinRelationships.Keys)
                    {
                        if (this.HasSkinRelationship(skinkey, order, compatibility, misc, mode))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Register a skin relationship which can represent
        /// - Any/None: have to determine which type of merging we are to use. Note ajanced skins in the same manager will be known to each other.
        /// - compatible: a skin is compatible with this skin in that it does not produce an adverse affect when found in the same program image as this skin.
        /// - incompatible: a skin is not compatible with this skin in that it does produce an adverse affect when found in the same program image as this skin. the consequence of this is particular to the implementer: that is
        /// feel free to fail mergining of skins, produce a warning at merge time: the skin manager will attempt ot load (if possible): then unload this skin: the skin manager
        /// will declare this skin as an "Orphan", record all orphan relationships and wait for a future skin load
        /// - user compatible: a skin is compatible with this skin in that it does produce an adverse affect when used by the user; on a case by case basis the user
        /// can either select or not select the skin as a front end dialog contract with the user. We strongly recomment that this be used for rare occasions. Its better practice to decourage user choice for feature configurations (such as skins that are runtime configured). MAUI State however does favor user choice across 3 areas:
        ///     Fonts, Colors, and Brushes. The skinmanager will enforce color selections frm a front end (choose app specific mix/match MyColorsSkin|Font|Brush to use). This will help keep coherancy of dialogs for junior level developers.
        /// Merge Related Skin Methods are located in the Skin's assembly and are modified per Skin Categories required relationships: there are known skin types hence relationships can be considered standardized
        ///
        /// Currently no header registry concepts exist hence no gloabl header registry modification is possible or necessary
        ///
        /// Registering a new skin relationship
        /// </summary>
        /// <param name="skinType">the skin type to register</param>
        /// <param name="order">the merging order if any required for this relationship</param>
        /// <param name="compatibility">skin types compatible need to fall under given compatibility setting</param>
        /// <param name="misc">misc settings such as color, full, fragment foundational etc <see cref="MiscRelationships"/> defaults to any, hence do nothing</param>
        /// <param name="clobber">name the replace mask for previously registered masking, everything is cleared: 'clobber' = 'true', or 'clobber' = 'false';
        /// in the later case skin relationships associated with the type and allowed <param name="order"/>, <param name="compatibility"/> and <param name="misc"> 
        /// flags are 'Or-ed</returns>
        public void RegisterSkinRelationship(Type skinType, SkinMergeOrder order = SkinMergeOrder.Descendent, SkinCompatibility compatibility = SkinCompatibility.Required, SkinMiscRelationships misc = SkinMiscRelationships.Any, bool clobber = true)
        {
            // Only Skin types can be registered, and anything else throws ArgumentException before
            // the map is touched.
            if (!typeof(Skin).IsAssignableFrom(skinType))
                throw new System.ArgumentException("Type must derive from Skin", "skinType");

            if (!_skinRelationships.ContainsKey(skinType))
            {
                _skinRelationships.Add(skinType, Tuple.Create<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>(order, compatibility, misc));
            }
            else  if (clobber)
            {
                // With clobber, the existing order, compatibility and misc are all replaced.
                ModifySkinRelationship(skinType, order, compatibility, misc, SkinMatchingModes.Exclusive);
            }
            else
            {
                // Without clobber, the existing order and compatibility are kept and only the misc
                // flags are ORed in. For example, Fragment followed by Color gives Fragment|Color.
                ModifySkinRelationship(skinType, _skinRelationships[skinType].Item1, _skinRelationships[skinType].Item2, misc, SkinMatchingModes.Inclusive);
            }

            // A final check that the entry exists once registration is done.
            if (!_skinRelationships.ContainsKey(skinType))
                throw new System.ArgumentException("Could not register new Skin \"Dependency\" and relationship for this skin", this.Name);
        }
        /// <summary>
        /// Modify a skin relationship based on prebuilt map of known relationships for merging, and valid compatibility
        /// </summary>
        /// <param name="skinType">the skin type to modify</param>
        /// <param name="order">the new merge order for the type</param>
        /// <param name="compatibility">skin types compatibility to modify</param>
        /// <param name="misc">misc settings such as color, full, fragment foundational etc <see cref="MiscRelationships"/></param>
        /// <param name="mode">mode allows inclusive, exclusive, and any (bitor) semantics to be used during mutation</returns>
        public void ModifySkinRelationship(Type skinType, SkinMergeOrder order, SkinCompatibility compatibility, SkinMiscRelationships misc = SkinMiscRelationships.Any, SkinMatchingModes mode = SkinMatchingModes.Inclusive)
        {
            if (!typeof(Skin).IsAssignableFrom(skinType))
                throw new System.ArgumentException("Type must derive from Skin", "skinType");

            // Modifying a type that is not registered yet registers it with these values.
            if (!_skinRelationships.ContainsKey(skinType))
            {
                this.RegisterSkinRelationship(skinType, order, compatibility, misc);
            }
            else if (mode.HasFlag(SkinMatchingModes.Exclusive))
            {
                // Exclusive replaces all three values.
                _skinRelationships[skinType] = Tuple.Create<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>(order, compatibility, misc);
            }
            else if (mode.HasFlag(SkinMatchingModes.Inclusive) || mode.HasFlag(SkinMatchingModes.Any))
            {
                // Inclusive and Any replace order and compatibility but OR the misc flags into the
                // ones already there.
                _skinRelationships[skinType] = Tuple.Create<SkinMergeOrder, SkinCompatibility, SkinMiscRelationships>(order, compatibility, 
                    _skinRelationships[skinType].Item3 | misc);
            }
        }

        /// <summary>
        /// Unregister the given skin type regardless of its merge order and compatibility.
        /// </summary>
        /// <param name="skinType">the skin type to unregister</param>
        public void UnregisterSkinRelationship(Type skinType)
        {
            this.UnregisterSkinRelationship(skinType, SkinMergeOrder.Any, SkinCompatibility.Any);
        }
        //
        // Summary:
        //     Unregister a family of Skin types registered to this skin by the given merge order (e.g this skin type: "this
        //     => Type"), using "Any" mask causes everything to be cleared  a 1 or more valid order mask with a ||
        //     (bitor) operation clears perdicate properties with any match to the incoming mask in whole or part.
        //
        // Parameters:
        //   order:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything
        //
        //   compatibility:
        //     use only one mask as unregister will remove any exact or partial match to this
        //     mask; use "Any" to clear everything

        public void UnregisterSkinRelationships(SkinMergeOrder order, SkinCompatibility compatibility)
        {
            // ToList takes a snapshot, because removing entries while enumerating the live
            // dictionary would throw.
            foreach (var pair in this._skinRelationships.ToList())
            {
                this.UnregisterSkinRelationship(pair.Key, order, compatibility);
            }
        }

        //
        // Summary:
        //     Unregister all skin types registered to this skin that match the "file skin type-compatibility expression"
        //     (e.g skinType: interface skin) && ("this" compatibility: Required) mask=: use "Any" as a mask for any
        //     logical clause causes everything in the entire expression to remain true; hence everything is cleared
        //
        // Parameters:
        //   skinType:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything
        //
        //   order:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything
        //
        //   compatibility:
        //     use only one mask as unregister will remove any exact or partial match to this
        //     mask; use "Any" to clear everything

        public void UnregisterSkinRelationship(Type skinType, SkinMergeOrder order, SkinCompatibility compatibility)
        {
            if (!typeof(Skin).IsAssignableFrom(skinType))
                throw new System.ArgumentException("Type must derive from Skin", "skinType");

            if (!_skinRelationships.ContainsKey(skinType))
                return;

            // Any in either the order or the compatibility removes the entry no matter what it
            // holds.
            if (order.HasFlag(SkinMergeOrder.Any) || compatibility.HasFlag(SkinCompatibility.Any))
            {
                this._skinRelationships.Remove(skinType);
            }
            else if (_skinRelationships[skinType].Item1.HasFlag(order) &&
                _skinRelationships[skinType].Item2.HasFlag(compatibility))
            {
                this._skinRelationships.Remove(skinType);
            }
        }

        //
        // Summary:
        //     Unregister all skin types registered to this skin by the given merge order (e.g this skin type: "this
        //     => Type"), only one mask value allowed => masking removes any instance matching the input mask "within"
        //     or "whole"; Any masking causes everything to be cleared
        //
        // Parameters:
        //   order:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything

        public void UnregisterSkinRelationships(SkinMergeOrder order)
        {
            foreach (var pair in this._skinRelationships.ToList())
            {
                this.UnregisterSkinRelationship(pair.Key, order);
            }
        }
        //
        // Summary:
        //     Unregister all skin types registered to this skin that match the "skinType-order expression" (e.g skinType: android && this:skin foundational)
        //     mask=: use "Any" as a mask for any logical clause causes everything in the expression to remain true; hence
        //     everything is cleared
        //
        // Parameters:
        //   skinType:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything
        //
        //   order:
        //     the skin merging order must match at time of call  can be masked with bitor, use
        //     "Any" to clear everything
        
        public void UnregisterSkinRelationship(Type skinType, SkinMergeOrder order)
        {
            if (!this._skinRelationships.ContainsKey(skinType))
                return;

            // An entry goes when its order holds all bits of the mask, or when the mask includes
            // Any.
            if (this._skinRelationships[skinType].Item1.HasFlag(order) || order.HasFlag(SkinMergeOrder.Any))
            {
                this._skinRelationships.Remove(skinType);
                if (this._skinRelationships.ContainsKey(skinType))
                        throw new System.ArgumentException("Could not remove existing Skin \"Dependency\" relationship for this skin", this.Name);
            }
        }

        //
        // Summary:
        //     Unregister all skin types registered to this skin by the given compatibility (e.g this skin type: "this
        //     => compatibility"), only one mask value allowed => masking removes any instance matching the input mask "within"
        //     or "whole"; Any masking causes everything to be cleared
        //
        // Parameters:
        //   compatibility:
        //     the skin compatibility must match at time of call  can be masked, use
        //     "Any" to clear everything

        public void UnregisterSkinRelationships(SkinCompatibility compatibility)
        {
            foreach (var pair in this._skinRelationships.ToList())
            {
                this.UnregisterSkinRelationship(pair.Key, compatibility);
            }
        }
        //
        // Summary:
        //     Unregister all skin types registered to this skin that match the "skinType-compatibility expression" (e.g
        //     skinType: android && this:Required)
        //     mask=: use "Any" as a mask for any logical clause causes everything in the expression to remain true; hence
        //     everything is cleared
        //
        // Parameters:
        //   skinType:
        //     the skin compatibility must match at time of call  can be masked, use
        //     "Any" to clear everything
        //
        //   compatibility:
        //     the skin compatibility must match at time of call  can be masked, use
        //     "Any" to clear everything

        public void UnregisterSkinRelationship(Type skinType, SkinCompatibility compatibility)
        {
            if (!this._skinRelationships.ContainsKey(skinType))
                return;

            // An entry goes when its compatibility holds all bits of the mask, or when the mask
            // includes Any.
            if (this._skinRelationships[skinType].Item2.HasFlag(compatibility) || compatibility.HasFlag(SkinCompatibility.Any))
            {
                this._skinRelationships.Remove(skinType);
                if (this._skinRelationships.ContainsKey(skinType))
                        throw new System.ArgumentException("Could not remove existing Skin \"Dependency\" relationship for this skin", this.Name);
            }
        }

        //
        // Summary:
        //     Unregister all skin types registered to this skin that Match the given misc settings (e.g SkinMiscSettings.Color/
        //     SkinMiscSettings.Fragment); use SkinMiscSettings.Any to clear everything

        public void UnregisterSkinRelationships(SkinMiscRelationships misc)
        {
            foreach (var pair in this._skinRelationships.ToList())
            {
                this.UnregisterSkinRelationship(pair.Key, misc);
            }
        }
        //
        // Summary:
        //     Unregister the given skinType by the given misc settings iff the given skin type is registered by the given
        //     misc setting current;  use SkinMiscSettings.Any to clear everything,in this case the given skinType would
        //     be unregistered regardless if the given skin is registered and being tested or not.

        public void UnregisterSkinRelationship(Type skinType, SkinMiscRelationships misc)
        {
            if (!this._skinRelationships.ContainsKey(skinType))
                return;

            // An entry goes when its misc flags hold all bits of the mask, or when the mask
            // includes Any.
            if (this._skinRelationships[skinType].Item3.HasFlag(misc) || misc.HasFlag(SkinMiscRelationships.Any))
            {
                this._skinRelationships.Remove(skinType);
                if (this._skinRelationships.ContainsKey(skinType))
                    throw new System.ArgumentException("Could not remove existing Skin \"Dependency\" relationship for this skin", this.Name);
            }      
        }

        /// <summary>
        /// Register a skin category relationship (the caregory represent the parent skin category, that
        /// is the category this skin wishes to have a defined relationship to). Either 
        /// Any: category complies with that specified in the incoming relationship
        /// Incompatible: the category is incompatible with the dependency
        /// Compatible: the category is compatible with the dependency
        /// Required: the caregory is required for this skin to work with the dependency
        /// </summary>
        /// <param name="category">the category to register.</param>
        /// <param name="clobber">replace a previously registered relationship for the category: 'true', or keep it: 'false'
        /// </param>
        public void RegisterSkinCategoryRelationship(SkinCategories category, SkinCompatibility compatibility, SkinCategoryPermutations permutation = SkinCategoryPermutations.Any, bool clobber = true)
        {
            // Keyed by the exact category value, so System and System|Color are separate entries.
            if (!this._skinCategoryRelationships.ContainsKey(category))
            {
                this._skinCategoryRelationships.Add(category, Tuple.Create<SkinCompatibility, SkinCategoryPermutations>(compatibility, permutation));
            }
            else if (clobber)
            {
                this._skinCategoryRelationships[category] = Tuple.Create<SkinCompatibility, SkinCategoryPermutations>(compatibility, permutation);
            }
            else
            {
                // Without clobber, an existing category relationship is kept untouched.
                return;
            }

            if (!this._skinCategoryRelationships.ContainsKey(category))
                throw new System.ArgumentException("Could not register new Skin Category \"Dependency\" and relationship for this skin", this.Name);
        }


        /// <summary>
        /// Global registered handler that can abort any global influence over all skins that request a merge 
        /// </summary>
        public event EventHandler<CancelEventArgs> MergingEvent;
        /// <summary>
        /// Skin oveeride method that makes the ability to provide specific skin merge logic. Note this is the first callback
        /// done before any skin state merging occurs. This is the oAOP method that can abort any subsequent state progression.
        /// The default behavior is to merge this skin first, then merge all dependee skins as follows:
        /// for each category: for each skin with match relationship = (Ancestor, Descendent, Sibling or None); merge
        /// Categories are recursively depth first on category skins (as they appear first in descending order)
        /// </summary>
        /// <remarks>
        /// Can call this variant of merge if _skinRelationships call was not populated: this assume that the skin
        /// needs to merge only itself; most derived skins provide this variance (SkinFragment.Merge() for e.g). Whereby the skin
        /// does not merge itself: but instead calls its inner skin relationship members and merges only what is provided 
        /// to it as a complete chain
        /// </remarks>
        /// <returns>true if successful, false otherwise; NOTE: callers may wish to not abort on merge failures as
        /// the system may be in an useable state, it may however just not function as it was designed by the Skin Authors.</returns>
        public virtual SkinMergeStatus Merge()
        {
            // An UnmergingEvent or MergingEvent handler, or an override of OnMerging, can set
            // Cancel. Nothing is checked or changed before Canceled is returned.
            var args = new CancelEventArgs();
            this.OnMerging(args);
            if (args.Cancel)
                return SkinMergeStatus.Canceled;

            // before merging; make sure the skin's user defined dependencies are 
            // all compatible with each other if we are going to merge
            foreach (Skin skin in SkinManager.Instance.FindSkinInstances(SkinCategories.Active, SkinMatchingModes.Inclusive))
            {
                // Before anything is added, this skin is checked against every currently Active
                // skin, in both directions and through merge relationships. A single Incompatible
                // match denies the merge. This check runs on every call, even when the count shows
                // the skin is already merged.
                if (!this.IsCompatible(skin, SkinCompatibility.Incompatible, SkinMatchingModes.Inclusive | SkinMatchingModes.TraverseMergeRelationships | SkinMatchingModes.TwoWay))
                    return SkinMergeStatus.Denied;
            }
            SkinMergeStatus returnvalue = SkinMergeStatus.Success;

            // The post-increment makes only the first Merge call do any work (count 0 -> 1). Later
            // calls just raise the count and fire MergedEvent, so each Merge must be paired with
            // one Unmerge before the skin actually leaves the application dictionary.
            if (this._mergecount++ == 0)
            {
                // Merging follows the declaration order of SkinMergeOrder. The Me entry adds this
                // skin itself, and every other value merges the dependencies registered with that
                // order, so the position of Me in the enum decides which dependencies land before
                // or after this skin.
                foreach (SkinMergeOrder value in Enum.GetValues(typeof(SkinMergeOrder)))
                {
                    switch (value)
                    {
                        // Dont look for these explicitly, we use descendent order based recursion algorithm for most things
                        // we build static counters up above for these tokens as needed
                        case SkinMergeOrder.Denied:
                        case SkinMergeOrder.Any:
                            break;
                        case SkinMergeOrder.Me:
                            // Initialize loads the XAML content and runs VerifyLoadedSkin before
                            // the dictionary is added. Its result is not checked, so a failed
                            // verification does not stop the merge.
                            this.Initialize();
                            // The Contains check keeps the same instance from being added twice to
                            // MergedDictionaries.
                            if (!Application.Current.Resources.MergedDictionaries.Contains(this))
                                Application.Current.Resources.MergedDictionaries.Add(this);
                            // The dictionary is checked again after the Add, and the skin is
                            // marked Active only if it really is present.
                            if (Application.Current.Resources.MergedDictionaries.Contains(this))
                            {
                                this.ModifyDynamicSkinCategories(SkinCategories.Active);
                            }
                            // There are times when a skin is seemingly loaded but does not actually load.
                            //
                            // This is an error and the skin is not active.
                            else
                            {
                                // When the Add did not take effect, the skin is taken back out and
                                // marked Inactive, and the whole merge is reported as failed.
                                this.ForceRemoveFromApplicationDictionary();
                                returnvalue = SkinMergeStatus.Fail;
                            }
                            break;
                        default:
                            // A failing dependency order does not stop the loop. The remaining
                            // orders still merge, and the failure is handled once all of them have
                            // run.
                            if (SkinMergeStatus.Fail == this.MergeSkinDependencies(value))
                            {
                                returnvalue = SkinMergeStatus.Fail;
                            }
                            break;
                    }
                }

                // On failure, Unmerge undoes the count raised above and removes whatever was
                // merged. An Unmerging handler can cancel this, and the Fail status is returned
                // either way.
                if (SkinMergeStatus.Fail == returnvalue)
                {
                    this.Unmerge();
                    return SkinMergeStatus.Fail;
                }
            }

            // MergedEvent fires on the first merge and also on every repeated, count-only merge,
            // but not when the merge was canceled, denied or failed.
            this.OnMerged(EventArgs.Empty);
            return returnvalue;
        }

        /// <summary>
        /// Unmerge: decrements the merge count and, once it drops to zero, removes this skin and its merge dependencies
        /// from the application wide resource dictionary.
        /// </summary>
        /// <returns></returns>
        public virtual SkinMergeStatus Unmerge()
        {
            // A canceled unmerge leaves the reference count unchanged.
            var args = new CancelEventArgs();
            this.OnUnmerging(args);
            if (args.Cancel)
                return SkinMergeStatus.Canceled;

            // Ref count the unmerging
            if (--this._mergecount <= 0)
            {
                // A failed removal is only traced, and Unmerge still reports Success. Callers that
                // need the real outcome have to call ForceRemoveFromApplicationDictionary
                // themselves.
                if (this.ForceRemoveFromApplicationDictionary() != SkinMergeStatus.Success)
                    Trace.WriteLine("An attempt to unmerge a skin and all of its dependencies from the app wide resource dictionary failed");
            }

            this.OnUnmerged(EventArgs.Empty);
            return SkinMergeStatus.Success;
        }
        /// <summary>
        /// Removes the skin and its merge dependencies whatever the reference count, and sets the
        /// count back to zero first. Merge uses this on its failure path, and Unmerge uses it once
        /// the count runs out.
        /// </summary>
        public SkinMergeStatus ForceRemoveFromApplicationDictionary()
        {
            this._mergecount = 0;

            SkinMergeStatus returnvalue = SkinMergeStatus.Success;
            // The SkinMergeOrder values are walked backwards so that teardown runs in the reverse
            // of the order Merge used. Whatever was merged last comes out first.
            Array enumarray = Enum.GetValues(typeof(SkinMergeOrder));
            // Enum.GetValues returns a fresh array, so reversing it in place touches no shared
            // state.
            Array.Reverse(enumarray);

            foreach (SkinMergeOrder value in enumarray)
            {
                switch (value)
                {                        // Dont look for these explicitly, we use descendent order based recursion algorithm for most things
                    // we build static counters up above for these tokens as needed
                    case SkinMergeOrder.Denied:
                    case SkinMergeOrder.Any:
                        break;
                    case SkinMergeOrder.Me:
                        if (Application.Current.Resources.MergedDictionaries.Contains(this))
                            Application.Current.Resources.MergedDictionaries.Remove(this);
                        if (Application.Current.Resources.MergedDictionaries.Contains(this))
                        {
                            // Removal did not take effect, so the skin goes back to a count of 1
                            // and Active. This keeps its state in step with a dictionary that
                            // still holds it, and a later Unmerge can try the removal again.
                            this._mergecount = 1;
                            this.ModifyDynamicSkinCategories(SkinCategories.Active);
                            returnvalue = SkinMergeStatus.Fail;
                        }
                        else
                        {
                            this.ModifyDynamicSkinCategories(SkinCategories.Inactive);
                        }
                        break;
                    default:
                        if (SkinMergeStatus.Fail == this.UnmergeSkinDependencies(value))
                        {
                            returnvalue = SkinMergeStatus.Fail;
                        }
                        break;
                }
            }
            return returnvalue;
        }

        /// Merge any skin dependency registered with the given merge order
        private SkinMergeStatus MergeSkinDependencies(SkinMergeOrder order)
        {
            Skin skin;
            foreach (var pair in this._skinRelationships)
            {
                // The order is compared with == rather than as a flag, so a relationship
                // registered with a combined order mask matches none of the single enum values
                // Merge walks and is never merged here.
                if (pair.Value.Item1 == order)
                {
                    skin = SkinManager.Instance.FindSkinInstance(pair.Key);
                    if (skin != null)
                    {
                        // Skin merging in dependencies, will add them to the merge 
                        // dictionaries' collection
                        if (SkinMergeStatus.Success != skin.Merge())
                            return SkinMergeStatus.Fail;
                    }
                    else
                    {
                        // The first dependency without a registered instance ends the merge for
                        // this order at once. Dependencies after it are skipped, and Merge then
                        // rolls everything back through Unmerge.
                        return SkinMergeStatus.Fail;
                    }
                }
            }
            return SkinMergeStatus.Success;
        }


        /// Using inverse registration ordering remove any skin dependency registered with the given merge order
        private SkinMergeStatus UnmergeSkinDependencies(SkinMergeOrder order)
        {
            SkinMergeStatus returnvalue = SkinMergeStatus.Success;

            // Enumerable.Reverse walks the relationships in the opposite order from
            // MergeSkinDependencies, so dependencies are unmerged last-registered-first.
            foreach (var pair in this._skinRelationships.Reverse())
            {
                if (pair.Value.Item1 == order)
                {
                    Skin skin = SkinManager.Instance.FindSkinInstance(pair.Key);

                    if (skin != null)
                    {
                        // A failure here does not stop the loop. The other dependencies with this
                        // order are still unmerged, and the failure is reported at the end.
                        if (SkinMergeStatus.Fail == skin.Unmerge())
                        {
                            returnvalue = SkinMergeStatus.Fail;
                        }
                    }
                    else
                    {
                        // A related type with no registered instance cannot be unmerged, so it
                        // counts as a failure, but the walk goes on.
                        returnvalue = SkinMergeStatus.Fail;
                    }
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Checks any skin has a merge relationship
        /// </summary>
        public bool HasMergeRelationship(Type skin)
        {
            // A null type never has a merge relationship.
            if (skin == null)
                return false;

            // The order of these checks matters. An Incompatible or Denied entry excludes the type
            // before the general relationship test can accept it.
            if (this.HasSkinRelationship(skin, SkinCompatibility.Incompatible))
                return false;
            if (this.HasSkinRelationship(skin, SkinMergeOrder.Denied))
                return false;
           
            if (!this.HasSkinRelationship(skin))
                return false;

            return true;
            
        }

        /// <summary>
        /// Check if this instance is compatible with the given <param name="skin"/> in the given mode provided;
        /// skins are allowed to be itterated to check for compatibility before merging.
        /// </summary>
        /// <remarks>
        /// Merging process checks compatibility before merging and aborts if an incompatibility is found. Other processes such as unmerging (if supported) that can, will allow two incompatible
        /// skins to load simultaneously under certain conditions may wish to provide support for the user toggling skins: meaning deactivating a skin with an incompatibility and activating a 
        /// skin with which it is incompatible. the skin master (provider of active skin) will reveal the skin's incompatabilities more passively, but 
        /// informatively. It's also the most complicated and full of pitfalls complexity-wise.
        /// </remarks>
        public bool
            IsCompatible(Skin skin, SkinCompatibility compatibility = SkinCompatibility.Incompatible, SkinMatchingModes mode = SkinMatchingModes.Inclusive | SkinMatchingModes.TraverseMergeRelationships | SkinMatchingModes.TwoWay)
        {
            if (skin == null)
                return false;

            // The other skin is looked up on this side first, and then from the other side when
            // TwoWay is set. The first match decides the result.
            if (this.HasSkinRelationship(skin.GetType(), SkinMergeOrder.Any, compatibility, SkinMiscRelationships.Any, mode))
            {
                // A match on a compatibility value that comes before Compatible in enum order
                // means incompatible. A match on Compatible or anything after it means compatible.
                if (compatibility < SkinCompatibility.Compatible)
                    return false;
                else
                    return true;
            }

            if (mode.HasFlag(SkinMatchingModes.TwoWay))
            {
                if (skin.HasSkinRelationship(this.GetType(), SkinMergeOrder.Any, compatibility, SkinMiscRelationships.Any, mode))
                {
                    if (compatibility < SkinCompatibility.Compatible)
                        return false;
                    else
                        return true;
                }
            }
            // Skins with no matching relationship in either direction count as compatible.
            return true;
        }

        //
        // Summary:
        //     Reaised just prior to merging taking place: this gives a chance for a derived skin to do any operations it
        //     wishes before the merge is begun. Setting cancell in event args -> will cause the merging to abort
        /// <summary>
        /// call this method prior to the merge is begun. Setting cancell in event args will cause the merging to abort
        /// </summary>
        /// <param name="e">System.Comonent.CancelEventArgs, setting Cancel=true will abort the current merge</param>
        /// 
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected virtual void OnMerging(System.ComponentModel.CancelEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // cannot leave a null to invoke.
            var handler = this.MergingEvent;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Global registered handler that can veriy the merge completed properly.
        /// </summary>
        public event EventHandler<EventArgs> MergedEvent;
        //
        // Summary:
        //     Raised just after merging takes place: this gives a chance for a derived skin to do any post operations
        //     its wishes after the merge is completed.
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected virtual void OnMerged(System.EventArgs e)
        {
            var handler = this.MergedEvent;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Global registered handler that can abort any global influence over all skins that request an unmerge 
        /// </summary>
        public event EventHandler<CancelEventArgs> UnmergingEvent;
        /// <summary>
        /// call this method prior to the un-merge is begun. Setting cancell in event args will cause the un-merge to abort
        /// </summary>
        /// <param name="e">System.Comonent.CancelEventArgs, setting Cancel=true will abort the current un-merge</param>
        /// 
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected virtual void OnUnmerging(System.ComponentModel.CancelEventArgs e)
        {
            var handler = this.UnmergingEvent;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Global registered handler when unmerge completed
        /// </summary>
        public event EventHandler<EventArgs> UnmergedEvent;
        //
        // Summary:
        //     Raised just after un-merging takes place: this gives a chance for a derived skin to do any post operations
        //     its wishes after the un-merge is completed.
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        protected virtual void OnUnmerged(System.EventArgs e)
        {
            var handler = this.UnmergedEvent;
            if (handler != null) handler(this, e);
        }
    }
}

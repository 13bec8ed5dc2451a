using System;

namespace Agilent.Brivivia.Wsl.UI.Managers
{
    /// <summary>
    /// Skin punch list categories. Active and Inactive lie above every static category and are set
    /// by the runtime only.
    /// </summary>
    [Flags]
    public enum SkinCategories
    {
        None = 0,
        Supported = 1 << 0,
        Unsupported = 1 << 1,
        Foundational = 1 << 2,
        Fragment = 1 << 3,
        System = 1 << 4,
        Custom = 1 << 5,
        Color = 1 << 6,
        CustomChrome = 1 << 7,
        UserSelectable = 1 << 8,
        Hidden = 1 << 9,
        Active = 1 << 10,
        Inactive = 1 << 11,
        Any = 1 << 12,
    }

    /// <summary>
    /// How a category or relationship mask is matched, and whether relationships are traversed.
    /// </summary>
    [Flags]
    public enum SkinMatchingModes
    {
        None = 0,
        Exclusive = 1 << 0,
        Inclusive = 1 << 1,
        Not = 1 << 2,
        Any = 1 << 3,
        TraverseRelationships = 1 << 4,
        TraverseMergeRelationships = 1 << 5,
        NonTraversable = 1 << 6,
        TwoWay = 1 << 7,
    }

    /// <summary>
    /// Merge walks these in ascending order: Descendent dependencies merge before the skin itself
    /// (Me), Parent ones after it.
    /// </summary>
    [Flags]
    public enum SkinMergeOrder
    {
        Descendent = 1 << 0,
        Me = 1 << 1,
        Parent = 1 << 2,
        Denied = 1 << 3,
        Any = 1 << 4,
    }

    /// <summary>
    /// Ascending: values below Compatible count as incompatible.
    /// </summary>
    [Flags]
    public enum SkinCompatibility
    {
        Incompatible = 1 << 0,
        NotRecommended = 1 << 1,
        Compatible = 1 << 2,
        Optional = 1 << 3,
        Required = 1 << 4,
        Any = 1 << 5,
    }

    [Flags]
    public enum SkinMiscRelationships
    {
        Color = 1 << 0,
        Any = 1 << 1,
    }

    [Flags]
    public enum SkinCategoryPermutations
    {
        Any = 1 << 0,
    }

    [Flags]
    public enum SkinMergeStatus
    {
        Success = 1 << 0,
        Fail = 1 << 1,
        Canceled = 1 << 2,
        Denied = 1 << 3,
    }
}

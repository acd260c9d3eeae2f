/*
 * Defines the fixed set of tackle categories as shared static instances, each with an id, a tag, a
 * localized name, an icon name and a section label. AllCategories sets the display order, and the
 * matching helpers return results in that order. FromId and Singularize map ids back to the
 * instances and to singular labels. Static fields initialize in textual order, so the two lists
 * must stay below the instances they reference, and AllCategoriesSortedIds below AllCategories, or
 * they would capture nulls.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Resources;
using System.ComponentModel;
using System.Linq;

namespace RenvaRex.Core.Models.TackleGear;

public class TackleGearCategoryModel
{
    /// <summary>
    /// Arguments are id, tag, localized plural name, icon name and section; the section splits
    /// categories into main and other groups.
    /// </summary>
    public static readonly TackleGearCategoryModel NaturalBaits = new(1, "NaturalBaits", Strings.NaturalBaits, "icon_natural_bait", Strings.Category);
    public static readonly TackleGearCategoryModel Lures = new(2, "Lures", Strings.Lures, "icon_lure", Strings.Category);
    public static readonly TackleGearCategoryModel Flies = new(3, "Flies", Strings.Flies, "icon_fly", Strings.Category);
    public static readonly TackleGearCategoryModel Rigs = new(4, "Rigs", Strings.Rigs, "icon_rigs", Strings.Category);
    public static readonly TackleGearCategoryModel Reels = new(5, "Reels", Strings.Reels, "icon_reel", Strings.Category);
    public static readonly TackleGearCategoryModel Accessories = new(6, "Accessories", Strings.Accessories, "icon_accessory", Strings.OtherCategories);
    public static readonly TackleGearCategoryModel Boats = new(7, "Boats", Strings.Boats, "icon_boat", Strings.OtherCategories);
    public static readonly TackleGearCategoryModel Electronics = new(8, "Electronics", Strings.Electronics, "icon_electronics", Strings.OtherCategories);
    public static readonly TackleGearCategoryModel Rods = new(9, "Rods", Strings.Rods, "icon_rod", Strings.Category);
    public static readonly TackleGearCategoryModel Line = new(10, "Line", Strings.Lines, "icon_line", Strings.Category);
    public static readonly TackleGearCategoryModel TerminalTackle = new(11, "TerminalTackle", Strings.TerminalTackle, "icon_leader", Strings.Category);
    public static readonly TackleGearCategoryModel Apparel = new(12, "Apparel", Strings.Apparel, "icon_apparel", Strings.OtherCategories);
    public static readonly TackleGearCategoryModel Engines = new(13, "Engines", Strings.Engines, "icon_engine", Strings.OtherCategories);
    public static readonly TackleGearCategoryModel RodReelCombo = new(14, "RodReelCombo", Strings.RodReelCombos, "icon_rodreelcombo", Strings.Category);

    /// <summary>
    /// This is the display order, not id order. Lures (2) comes before NaturalBaits (1).
    /// </summary>
    public static readonly IList<TackleGearCategoryModel> AllCategories = new List<TackleGearCategoryModel>
    {
        Lures,
        NaturalBaits,
        Rigs,
        TerminalTackle,
        Line,
        Flies,
        Reels,
        Rods,
        RodReelCombo,
        Boats,
        Electronics,
        Engines,
        Apparel,
        Accessories,
    };

    /// <summary>
    /// The ids follow AllCategories' display order: 2, 1, 4, 11, 10, 3, 5, 9, 14, 7, 8, 13, 12, 6.
    /// </summary>
    public static readonly IList<int> AllCategoriesSortedIds = AllCategories
        .Select(c => c.Id)
        .ToList();

    /// <summary>
    /// The result follows AllCategories order, not the order of ids. Unknown ids are dropped and
    /// duplicate ids collapse. For example, {9, 2, 99} gives Lures, Rods. ids is scanned once per
    /// category, so a lazy sequence is re-enumerated up to fourteen times.
    /// </summary>
    public static List<TackleGearCategoryModel> GetCategoriesMatchingIdsOrdered(IEnumerable<int> ids) =>
        AllCategories
            .Where(c => ids.Contains(c.Id))
            .ToList();

    /// <summary>
    /// Matches by exact Tag string, with the default case-sensitive comparison, and returns results
    /// in AllCategories order. Unmatched tags are ignored.
    /// </summary>
    public static List<TackleGearCategoryModel> GetCategoriesMatchingNameTagsOrdered(IEnumerable<string> tags) =>
        AllCategories
            .Where(c => tags.Contains(c.Tag))
            .ToList();

    public int Id { get; private set; }
    public string Name { get; private set; }

    public string? ImageUrl { get; private set; }
    public string? Section { get; private set; }
    public string Tag { get; set; }

    /// <summary>
    /// Leaves Id 0 and the string properties null until a serializer fills them.
    /// </summary>
    public TackleGearCategoryModel()
    {
        //default ctor for serialization
    }

    private TackleGearCategoryModel(int id, string tag, string name, string imageUrl, string section)
    {
        Id = id;
        Tag = tag;
        Name = name;
        ImageUrl = imageUrl;
        Section = section;
    }

    internal IdDescription<int> ToIdDescription()
    {
        return new IdDescription<int>
        {
            Id = Id,
            Description = Name,
        };
    }

    /// <summary>
    /// Equality uses only Id and Section, so a deserialized copy equals its static counterpart even
    /// if Name or Tag differ.
    /// </summary>
    public override bool Equals(object? obj)
    {
        var other = obj as TackleGearCategoryModel;
        return other != null
            && other.Id == this.Id
            && other.Section == this.Section;
    }

    /// <summary>
    /// Combines the same two fields as Equals and skips a null Section. For example, Id 2 with no
    /// section gives 17 * 23 + 2 = 393.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = 17;
        hash = hash * 23 + Id.GetHashCode();
        if (Section != null)
        {
            hash = hash * 23 + Section.GetHashCode();
        }
        return hash;
    }

    /// <summary>
    /// Returns the shared static instance, so callers get the same object for the same id. Any id
    /// outside 1 to 14 returns null.
    /// </summary>
    public static TackleGearCategoryModel? FromId(int id)
    {
        if (id == Accessories.Id) return Accessories;
        if (id == Apparel.Id) return Apparel;
        if (id == Boats.Id) return Boats;
        if (id == Electronics.Id) return Electronics;
        if (id == Engines.Id) return Engines;
        if (id == Flies.Id) return Flies;
        if (id == TerminalTackle.Id) return TerminalTackle;
        if (id == Line.Id) return Line;
        if (id == Lures.Id) return Lures;
        if (id == NaturalBaits.Id) return NaturalBaits;
        if (id == Reels.Id) return Reels;
        if (id == Rigs.Id) return Rigs;
        if (id == Rods.Id) return Rods;
        if (id == RodReelCombo.Id) return RodReelCombo;
        return null;
    }

    /// <summary>
    /// Matches by Id, so a deserialized copy works too. The argument must be non-null. Apparel and
    /// TerminalTackle reuse their plural strings, and an unknown id returns null.
    /// </summary>
    public static string? Singularize(TackleGearCategoryModel tackleGearCategoryModel)
    {
        if (tackleGearCategoryModel.Id == Accessories.Id) return Strings.Accessory;
        if (tackleGearCategoryModel.Id == Apparel.Id) return Strings.Apparel;
        if (tackleGearCategoryModel.Id == Boats.Id) return Strings.Boat;
        if (tackleGearCategoryModel.Id == Electronics.Id) return Strings.Electronic;
        if (tackleGearCategoryModel.Id == Engines.Id) return Strings.Engine;
        if (tackleGearCategoryModel.Id == Flies.Id) return Strings.Fly;
        if (tackleGearCategoryModel.Id == TerminalTackle.Id) return Strings.TerminalTackle;
        if (tackleGearCategoryModel.Id == Line.Id) return Strings.Line;
        if (tackleGearCategoryModel.Id == Lures.Id) return Strings.Lure;
        if (tackleGearCategoryModel.Id == NaturalBaits.Id) return Strings.NaturalBait;
        if (tackleGearCategoryModel.Id == Reels.Id) return Strings.Reel;
        if (tackleGearCategoryModel.Id == Rigs.Id) return Strings.Rig;
        if (tackleGearCategoryModel.Id == Rods.Id) return Strings.Rod;
        if (tackleGearCategoryModel.Id == RodReelCombo.Id) return Strings.RodReelCombo;
        return null;
    }
}

using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Profile;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// Moves selections between a picker's preference options and the profile's id/description
/// values (option Id to Id, option Name to Description).
/// </summary>
public static class PreferenceOptionExtensions
{
    /// <summary>
    /// Marks selected each option whose Id is among the values; a null list selects nothing.
    /// </summary>
    public static void SelectOptions(this IEnumerable<PreferenceOption> options, IEnumerable<IdDescription<int>> selected)
    {
        var ids = selected?.Where(s => s != null).Select(s => s.Id).ToList() ?? new List<int>();
        foreach (var option in options)
        {
            option.IsSelected = ids.Contains(option.Id);
        }
    }

    /// <summary>
    /// Marks selected only the option whose Id matches the value; a null value selects nothing.
    /// </summary>
    public static void SelectOption(this IEnumerable<PreferenceOption> options, IdDescription<int> selected)
    {
        options.SelectOptions(selected == null ? null : new[] { selected });
    }

    public static IList<IdDescription<int>> ToIDDescriptionList(this IEnumerable<PreferenceOption> options)
    {
        return options?.Select(o => new IdDescription<int> { Id = o.Id, Description = o.Name }).ToList();
    }

    /// <summary>
    /// The first option as an id/description value; null for an empty list.
    /// </summary>
    public static IdDescription<int> ToFirstIDDescription(this IEnumerable<PreferenceOption> options)
    {
        return options?.ToIDDescriptionList().FirstOrDefault();
    }
}

using System.Reflection;
using RenvaRex.Core.Attributes;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters;

/// <summary>
/// Turns an enum into the options of a picker.
/// </summary>
public static class EnumOptionsConverter
{
    /// <summary>
    /// One option per member of the enum T: Id is the member's value, DisplayName its display text
    /// (GetEnumDisplay), and Default, Min and Max come from its EnumRange when it has one. Enums
    /// marked EnumDisplayOrder(DisplayNameAlphabetical) are sorted by text, the rest by
    /// DisplayItemOrder and then by value.
    /// </summary>
    public static List<SubViewItemOption> GetOptions<T>()
    {
        var options = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(field =>
            {
                var value = (Enum)field.GetValue(null);
                var range = field.GetCustomAttribute<EnumRangeAttribute>();
                return new
                {
                    Value = Convert.ToInt64(value),
                    Order = field.GetCustomAttribute<DisplayItemOrderAttribute>()?.Order ?? 0,
                    Option = new SubViewItemOption
                    {
                        Id = unchecked((uint)Convert.ToInt64(value)),
                        DisplayName = value.GetEnumDisplay(),
                        Default = range?.Default,
                        Min = range?.Min,
                        Max = range?.Max,
                    }
                };
            });

        options = typeof(T).GetCustomAttribute<EnumDisplayOrderAttribute>()?.DisplayNameAlphabetical == true
            ? options.OrderBy(o => o.Option.DisplayName, StringComparer.CurrentCulture)
            : options.OrderBy(o => o.Order).ThenBy(o => o.Value);

        return options.Select(o => o.Option).ToList();
    }
}

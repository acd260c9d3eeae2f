using System.ComponentModel;
using System.Reflection;

namespace RenvaRex.Core.Utilities.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The Description attribute text, else the member name (or the number for a value that is
    /// not a declared member).
    /// </summary>
    public static string GetDescription(this Enum value)
    {
        var name = Enum.GetName(value.GetType(), value);
        var field = name == null ? null : value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }
}

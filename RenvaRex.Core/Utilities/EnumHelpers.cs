using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using RenvaRex.Core.Attributes;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// Reads the display attributes on enum members. Keys found in EnumDisplay, Display or Description
/// are looked up in Strings, and a key without a resource is shown as it is.
/// </summary>
public static class EnumHelpers
{
    /// <summary>
    /// The EnumDisplay text, else the Display name, else the member name. A value that is not a
    /// declared member gives its number.
    /// </summary>
    public static string GetEnumDisplay(this Enum value)
    {
        var field = GetField(value);
        if (field == null)
            return value.ToString();

        var key = field.GetCustomAttribute<EnumDisplayAttribute>()?.Display
                  ?? field.GetCustomAttribute<DisplayAttribute>()?.GetName();
        return key != null ? Strings.ResolveString(key) : field.Name;
    }

    /// <summary>
    /// Same text as GetEnumDisplay; members without any display attribute fall back to a Strings
    /// entry named like the member.
    /// </summary>
    public static string GetEnumDisplayLocalized(this Enum value)
    {
        var field = GetField(value);
        if (field == null)
            return value.ToString();

        var key = field.GetCustomAttribute<EnumDisplayAttribute>()?.Display
                  ?? field.GetCustomAttribute<DisplayAttribute>()?.GetName()
                  ?? field.Name;
        return Strings.ResolveString(key);
    }

    /// <summary>
    /// One option per member of the enum type, with the member whose value is selectedValueId
    /// marked selected. useDescription takes the Description text (looked up in Strings when
    /// localizeDescription is set), useDisplayName takes the Display name; otherwise the text is
    /// GetEnumDisplay. Enums marked EnumDisplayOrder(DisplayNameAlphabetical) are sorted by text,
    /// the rest by DisplayItemOrder and then by value.
    /// </summary>
    public static List<PreferenceOption> ToPreferencesList(this Type enumType, int? selectedValueId = null,
        bool useDescription = false, bool localizeDescription = false, bool useDisplayName = false)
    {
        var options = enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(field => new
            {
                Id = Convert.ToInt32(field.GetValue(null)),
                Name = GetOptionName(field, useDescription, localizeDescription, useDisplayName),
                Order = field.GetCustomAttribute<DisplayItemOrderAttribute>()?.Order ?? 0
            });

        options = enumType.GetCustomAttribute<EnumDisplayOrderAttribute>()?.DisplayNameAlphabetical == true
            ? options.OrderBy(o => o.Name, StringComparer.CurrentCulture)
            : options.OrderBy(o => o.Order).ThenBy(o => o.Id);

        return options
            .Select(o => new PreferenceOption
            {
                Id = o.Id,
                Name = o.Name,
                IsSelected = o.Id == selectedValueId
            })
            .ToList();
    }

    private static string GetOptionName(FieldInfo field, bool useDescription, bool localizeDescription, bool useDisplayName)
    {
        if (useDescription && field.GetCustomAttribute<DescriptionAttribute>()?.Description is string description)
            return localizeDescription ? Strings.ResolveString(description) : description;

        if (useDisplayName && field.GetCustomAttribute<DisplayAttribute>()?.GetName() is string displayName)
            return Strings.ResolveString(displayName);

        return ((Enum)field.GetValue(null)).GetEnumDisplay();
    }

    private static FieldInfo GetField(Enum value)
    {
        var name = Enum.GetName(value.GetType(), value);
        return name == null ? null : value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
    }
}

namespace RenvaRex.Core.Models.Post.Attributes;

/// <summary>
/// How a post property is entered and shown: its caption, value type, picker, units and range.
/// Put on model properties as [PostMetaData(...)], or built directly to configure one picker.
/// Enum values start at 1, so an unset field (0) means none.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class PostMetaData : Attribute
{
    /// <summary>
    /// Resource key of the field's caption.
    /// </summary>
    public string Caption { get; set; }

    public ModelPropertyTypes PropertyType { get; set; }

    public EntryTypes EntryType { get; set; }

    public PickerTypes PickerType { get; set; }

    /// <summary>
    /// Unit the value is stored in.
    /// </summary>
    public StorageUnits StorageUnitType { get; set; }

    /// <summary>
    /// Unit metric users see.
    /// </summary>
    public MetricDisplayUnits MetricDisplayUnit { get; set; }

    /// <summary>
    /// The enum whose members are the options of a list value.
    /// </summary>
    public Type EnumOptions { get; set; }

    public float MinValue { get; set; }

    public float MaxValue { get; set; }

    public float Step { get; set; }

    public float Default { get; set; }

    /// <summary>
    /// Position of the field in the stats form.
    /// </summary>
    public int Section { get; set; }

    public int Row { get; set; }

    public enum ModelPropertyTypes
    {
        Float = 1,
        FloatNullable,
        Int32Nullable,
        IdDescriptionInt,
        IdDescriptionFloat,
        IdDescriptionString,
        StringHHMM,
    }

    public enum EntryTypes
    {
        Weight = 1,
        Size,
        Length,
        Depth,
        Distance,
        TemperaturePicker,
        AirPressure,
        Humidity,
        DurationPicker,
        WaterCurrent,
        SlowSpeed,
    }

    public enum PickerTypes
    {
        Time_Picker = 1,
    }

    public enum StorageUnits
    {
        Grams = 1,
        Centimeter,
        Meters,
        MetersPerSecond,
        Seconds,
        HoursMinutes,
        Celcuis,
        Millibar,
        Percent,
    }

    public enum MetricDisplayUnits
    {
        Kilogram = 1,
        Centimeter,
        Kilometer,
        Celcuis,
        Millibar,
        Percent,
    }

    public enum ImperialDisplayUnits
    {
    }
}

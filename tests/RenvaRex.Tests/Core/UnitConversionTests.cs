/*
 * Builds SubViewItem rows for a Catch property and drives their SubViewConverter as a user
 * scrolling picker columns would. SetModelValue writes the choice back, and a fresh row on the
 * same Catch then reads what was stored. The reopened row's display text and default selections
 * show whether the value survived the round trip through the stored unit.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Attributes;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Tests.Core;

/// <summary>
/// Catch weight and length pickers (SubViewItem rows over Converters/UnitConversion): a value
/// picked in the user's unit is stored in grams or centimetres, shown in that unit, and selected
/// again when the picker reopens.
/// </summary>
public class UnitConversionTests
{
    /// <summary>
    /// The columns are whole and fraction. Pounds and Kilograms take tenths, so 12 and 7 give 12.7
    /// lb. PoundsOunces takes ounces, and 0 and 15 are expected to keep the "0 lb" part.
    /// </summary>
    [Theory]
    [InlineData(WeightUnit.Pounds, 12, 7, "12.7 lb")]
    [InlineData(WeightUnit.Kilograms, 1, 9, "1.9 kg")]
    [InlineData(WeightUnit.PoundsOunces, 12, 8, "12 lb 8 oz")]
    [InlineData(WeightUnit.PoundsOunces, 0, 15, "0 lb 15 oz")]
    public void Weight_picked_in_the_users_unit_is_shown_in_it_and_reselected_on_reopening(WeightUnit unit, int whole, int part, string shown)
    {
        var preferences = new UnitPreferences { WeightUnit = new IdDescription<WeightUnit> { Id = unit } };
        var fish = new Catch();

        var picker = Row(preferences, fish, nameof(Catch.Weight), PostMetaData.EntryTypes.Weight).SubViewConverter;
        // Selected takes a column, then a row. The test passes the value itself as the row,
        // relying on the row index matching the number shown.
        picker.Selected(0, whole);
        picker.Selected(1, part);
        // Nothing reaches the Catch until SetModelValue is called.
        picker.SetModelValue();
        // A new row sees only the stored value, so this checks the conversion back from the stored
        // unit.
        var reopened = Row(preferences, fish, nameof(Catch.Weight), PostMetaData.EntryTypes.Weight).SubViewConverter;

        Assert.Equal(shown, reopened.ValueDisplay);
        // The reopened picker is expected to select the same rows. Any rounding error in the
        // conversion back would show here as a row off by one.
        Assert.Equal((whole, part), (reopened.GetDefaultSelected(0), reopened.GetDefaultSelected(1)));
    }

    /// <summary>
    /// The number of columns depends on the unit, hence params. FeetInches has feet, inches and
    /// eighths, so 3 gives 3/8. MetersCentimeter has metres and centimetres, so 1 and 23 give 123
    /// cm. Inches has a single column, and Feet has whole feet and tenths.
    /// </summary>
    [Theory]
    [InlineData(LengthUnit.FeetInches, "2' 5 3/8\"", 2, 5, 3)]
    [InlineData(LengthUnit.MetersCentimeter, "123 cm", 1, 23)]
    [InlineData(LengthUnit.Inches, "45 in", 45)]
    [InlineData(LengthUnit.Feet, "3.7 ft", 3, 7)]
    public void Length_picked_in_the_users_unit_is_shown_in_it_and_reselected_on_reopening(LengthUnit unit, string shown, params int[] rows)
    {
        var preferences = new UnitPreferences { LengthUnit = new IdDescription<LengthUnit> { Id = unit } };
        var fish = new Catch();

        var picker = Row(preferences, fish, nameof(Catch.Length), PostMetaData.EntryTypes.Size).SubViewConverter;
        // One Selected call per column, in order.
        for (int column = 0; column < rows.Length; column++)
            picker.Selected(column, rows[column]);
        picker.SetModelValue();
        var reopened = Row(preferences, fish, nameof(Catch.Length), PostMetaData.EntryTypes.Size).SubViewConverter;

        Assert.Equal(shown, reopened.ValueDisplay);
        // The method group sends each column index to GetDefaultSelected.
        Assert.Equal(rows, Enumerable.Range(0, rows.Length).Select(reopened.GetDefaultSelected));
    }

    [Fact]
    public void Temperature_picker_opens_on_the_whole_degree_below_the_stored_reading_and_its_half()
    {
        var preferences = new UnitPreferences { TemperatureUnit = new IdDescription<TemperatureUnit> { Id = TemperatureUnit.Celsius } };
        var fish = new Catch { WaterTemperature = 22.7 };

        var row = Row(preferences, fish, nameof(Catch.WaterTemperature), PostMetaData.EntryTypes.TemperaturePicker);
        // The picker's degree range is set before the converter is taken from the row.
        row.Min = -5;
        row.Max = 40;
        var picker = row.SubViewConverter;

        // Rows become text through GetDisplayValueForComponentRow. 22.7 is expected to open on 22
        // in the whole-degree column and .5 in the half column, rather than rounding up to 23.
        Assert.Equal(("22", ".5"), (picker.GetDisplayValueForComponentRow(0, picker.GetDefaultSelected(0)), picker.GetDisplayValueForComponentRow(1, picker.GetDefaultSelected(1))));
    }

    /// <summary>
    /// The property is looked up on Catch by name, the caller picks the entry type, and the last
    /// constructor argument is null.
    /// </summary>
    private static SubViewItem Row(UnitPreferences preferences, Catch fish, string property, PostMetaData.EntryTypes entryType) =>
        new(preferences, fish, typeof(Catch).GetProperty(property), null) { EntryType = entryType };

    /// <summary>The user's display preferences; only the units the tests set are read.</summary>
    private sealed class UnitPreferences : RenvaRex.Core.Models.Profile.IPreferencesModel
    {
        /// <summary>
        /// Weight, length and temperature units can be set for the tests. The other unit getters
        /// return null.
        /// </summary>
        public IdDescription<WeightUnit> WeightUnit { get; set; }
        public IdDescription<LengthUnit> LengthUnit { get; set; }
        public IdDescription<AirPressureUnit> AirPressureUnit => null;
        public IdDescription<CoordinateUnit> CoordinateUnit => null;
        public IdDescription<DepthUnit> DepthUnit => null;
        public IdDescription<DistanceUnit> DistanceUnit => null;
        public IdDescription<SpeedUnit> SpeedUnit => null;
        public IdDescription<TemperatureUnit> TemperatureUnit { get; set; }
        public IdDescription<WaterCurrentUnit> WaterCurrentUnit => null;
        public IdDescription<DateFormat> DateFormat => null;
        public IdDescription<TimeFormat> TimeFormat => null;
        public IdDescription<VideoAutoplay> VideoAutoplay { get; set; }
        public IdDescription<VideoSound> VideoSoundOnFeed { get; set; }
    }
}

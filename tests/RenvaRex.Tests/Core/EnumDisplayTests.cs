/*
 * Covers two paths. GetEnumDisplay and ToPreferencesList turn enum members into shown text.
 * WeatherAdapter copies numeric weather readings into the Catch option whose range holds each
 * value.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Gear;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Weather;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Tests.Core;

/// <summary>
/// Enum display text (EnumDisplay, Display and Description attributes read through EnumHelpers and
/// looked up in Strings) and the value ranges of EnumRange that weather readings are sorted into.
/// </summary>
public class EnumDisplayTests
{
    /// <summary>
    /// (WeightUnit)99 is expected to show as "99", the last fallback after attribute text and
    /// member name.
    /// </summary>
    [Theory]
    [InlineData(FeedbackType.Map, "Feedback map")]
    [InlineData(FishingMethod.Bobber_Fishing, "Bobber fishing")]
    [InlineData(EntityType.Catch, "Catch")]
    [InlineData((WeightUnit)99, "99")]
    public void Member_shows_the_Strings_text_its_attribute_names_else_its_name_else_its_number(Enum member, string shown)
    {
        Assert.Equal(shown, member.GetEnumDisplay());
    }

    [Fact]
    public void Video_autoplay_options_show_their_Strings_texts_with_the_current_choice_selected()
    {
        var options = typeof(VideoAutoplay).ToPreferencesList(selectedValueId: (int)VideoAutoplay.OnWifiAndMobile, true, true);

        // Ids are the members' numeric values, so the list is expected to hold 0, 1 and 3. Only
        // the option whose id equals the selected value is marked.
        Assert.Equal([0, 1, 3], options.Select(o => o.Id));
        Assert.Equal([false, false, true], options.Select(o => o.IsSelected));
        Assert.Equal(
            [Strings.GetString("NeverAutoplayVideos"), Strings.GetString("OnWiFiOnly"), Strings.GetString("OnWiFiAndMobileData")],
            options.Select(o => o.Name));
    }

    /// <summary>
    /// These are boundary cases: 5.5 must still land in LightAir, and 355° must land in N, so
    /// north's range reaches up towards 360.
    /// </summary>
    [Theory]
    [InlineData(nameof(Weather.CloudCover), 45f, CloudCover.PartlyCloudy)]
    [InlineData(nameof(Weather.Precipitation), 0f, Precipitation.None)]
    [InlineData(nameof(Weather.WindSpeed), 4f, WindSpeed.LightAir)]
    [InlineData(nameof(Weather.WindSpeed), 5.5f, WindSpeed.LightAir)]
    [InlineData(nameof(Weather.WindDirection), 90f, WindDir.E)]
    [InlineData(nameof(Weather.WindDirection), 355f, WindDir.N)]
    public void Weather_reading_fills_the_catch_with_the_option_whose_range_holds_it(string reading, float value, Enum expected)
    {
        var weather = new Weather();
        // The reading is named by property, and the Catch is later read back through a property
        // with the same name.
        var property = typeof(Weather).GetProperty(reading)!;
        // SetValue does not convert types, so the float is first changed to the property's own
        // type. For an integral type, Convert.ChangeType rounds rather than truncates.
        property.SetValue(weather, Convert.ChangeType(value, property.PropertyType));
        var fish = new Catch();

        // The adapter writes into the Catch passed to its constructor.
        new WeatherAdapter(fish).Adapt(new WeatherResponse { Weather = weather });

        var option = typeof(Catch).GetProperty(reading)!.GetValue(fish);
        Assert.NotNull(option);
        // The comparison is by text: the option's ToString is expected to equal the localized
        // display of the expected member.
        Assert.Equal(expected.GetEnumDisplayLocalized(), option.ToString());
    }
}

/*
 * Opens the quick forecast from the map at the seeded position. The tests check that every
 * forecast type's card opens its detail. They also check that a missing series or a failed day
 * becomes error cards whose click asks the server again. ForecastSeed serializes one summary for
 * today plus a map mode list. OpenQuickForecastAsync moves the map to those coordinates before
 * showing the forecast.
 */
using System.Text.Json;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.ViewModels.Forecast;
using RenvaRex.Core.ViewModels.Forecast.Items;

namespace RenvaRex.Tests.Jobs;

public class ForecastTests
{
    /// <summary>
    /// These are the keys of both the data and dataStatus dictionaries; leaving one out is how a
    /// card is made to fail.
    /// </summary>
    private static readonly string[] Series =
    {
        "AirPresure", "AirTemperature", "Humidity", "Weather", "WindSpeed", "WindDirection", "Gust", "Precipitation",
        "WavesHeight", "WavesPeriod", "WavesDirection", "SwellHeight", "WaterTemperature", "Tide", "TideTimes",
        "WaterLevel", "WaterLevelMean", "WaterFlow", "FishForecast", "Astronomy", "AstronomyPhases",
    };

    /// <summary>
    /// Each name adds one noon measure, carrying the name as its description, to every series.
    /// </summary>
    private static readonly string[] Descriptions =
    {
        "MinorActivity", "MajorActivity", "SunRise", "SunSet", "HighNoon", "MoonRise", "MoonSet", "Illumination", "Phase", "Age",
    };

    /// <summary>Every series the cards read, each with a reading for every hour of today.</summary>
    private static string ForecastSeed(string missingSeries = null)
    {
        var today = DateTime.Today;
        // 24 hourly readings plus 10 described noon readings give 34 measures per series.
        // Concat<object> is needed because the two anonymous types differ.
        var measures = Enumerable.Range(0, 24).Select(h => new { date = today.AddHours(h), value = 0.5 })
            .Concat<object>(Descriptions.Select(d => new { date = today.AddHours(12), value = 0.5, description = d }))
            .ToList();
        // The coordinates match the map position set in OpenQuickForecastAsync. A missing series
        // is dropped from both data and dataStatus.
        var summary = new
        {
            coordinates = new { latitude = 59.5, longitude = 10.5 },
            dateTime = today,
            data = Series.Where(s => s != missingSeries).ToDictionary(s => s, _ => measures),
            dataStatus = Series.Where(s => s != missingSeries).ToDictionary(s => s, _ => (int)ForecastDataStatus.Ok),
        };
        return JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["/api/forecast"] = summary,
            ["/api/mapmodes/"] = new[] { new { id = "m1", isFree = true } },
        });
    }

    private static async Task<ForecastQuickViewModel> OpenQuickForecastAsync(RunningApp app)
    {
        var map = await MapsAndFishingDataTests.OpenMapAsync(app);
        map.MapViewModelComponent.MoveTo(new RenvaRex.Core.Models.Coordinate(59.5, 10.5));
        // The command is started but not awaited; instead the test waits until the screen is a
        // quick forecast with cards.
        _ = map.ShowForecastCommand.ExecuteAsync();
        await app.Until(() => app.Screen is ForecastQuickViewModel q && q.Cards.Any());
        return (ForecastQuickViewModel)app.Screen;
    }

    [Theory]
    [InlineData(ForecastType.WeatherForecast, false)]
    [InlineData(ForecastType.WindForecast, true)]
    [InlineData(ForecastType.WavesHeight, false)]
    [InlineData(ForecastType.TidalStates, true)]
    [InlineData(ForecastType.MoonPhase, false)]
    [InlineData(ForecastType.Sun, false)]
    [InlineData(ForecastType.WaterLevel, true)]
    [InlineData(ForecastType.WaterFlow, true)]
    [InlineData(ForecastType.BarometricPressure, false)]
    [InlineData(ForecastType.FishForecast, true)]
    public async Task QuickForecastOpensEachDetail(ForecastType type, bool hourly)
    {
        using var app = RunningApp.Start(ForecastSeed());
        var quick = await OpenQuickForecastAsync(app);

        // The request carries the map position and today's date in yyyy-MM-dd form.
        Assert.Contains(app.Api.Requests, r => r.StartsWith($"GET /api/forecast?latitude=59.5&longitude=10.5&date={DateTime.Today:yyyy-MM-dd}"));
        // Expects one Ok card for each ForecastType value.
        Assert.Equal(Enum.GetValues<ForecastType>().Length, quick.Cards.OfType<ForecastCardItemViewModel>().Count(c => c.DataStatus == ForecastDataStatus.Ok));

        await quick.CardClickCommand.ExecuteAsync(quick.Cards.OfType<ForecastCardItemViewModel>().Single(c => c.Type == type));
        var detail = Assert.IsType<ForecastDetailViewModel>(app.Screen);
        Assert.Equal(type, detail.Type);
        Assert.NotNull(detail.Forecast);
        // hourly says which types' details list hourly entries.
        Assert.Equal(hourly, detail.HourlyForecast.Any());
    }

    [Fact]
    public async Task AMissingForecastOrAFailedDayShowsErrorCardsWhoseRetryAsksAgain()
    {
        using var app = RunningApp.Start(ForecastSeed(missingSeries: "FishForecast"));
        var quick = await OpenQuickForecastAsync(app);

        // With FishForecast absent, only that card is an error, and clicking it leaves the quick
        // screen in place.
        var error = quick.Cards.OfType<ForecastCardErrorItemViewModel>().Single();
        Assert.Equal(ForecastType.FishForecast, error.Type);
        await quick.CardClickCommand.ExecuteAsync(error);
        Assert.Same(quick, app.Screen);

        // The next day fails on the server: every card is an error, and Retry asks the server again.
        var tomorrow = $"/api/forecast?latitude=59.5&longitude=10.5&date={DateTime.Today.AddDays(1):yyyy-MM-dd}";
        // The $$ raw string keeps single braces literal while {{tomorrow}} is spliced in. The next
        // day's forecast answers with status 500.
        app.Api.SeedJson($$"""{ "{{tomorrow}}": { "$status": 500, "$body": {} } }""");
        await quick.NextDayCommand.ExecuteAsync();
        Assert.All(quick.Cards, c => Assert.IsType<ForecastCardErrorItemViewModel>(c));
        // A failed day gives one error card for each ForecastType.
        Assert.Equal(Enum.GetValues<ForecastType>().Length, quick.Cards.Count);
        await quick.CardClickCommand.ExecuteAsync(quick.Cards.First());
        // Two requests are expected: one from moving to the next day, one from the retry on the
        // clicked error card.
        Assert.Equal(2, app.Api.Requests.Count(r => r == "GET " + tomorrow));
    }
}

namespace RenvaRex.Core.Primitives;

/// <summary>
/// Legend of a weather layer: every colour of the scale, and the few labels shown under it.
/// </summary>
public record WeatherScale(string Title, WeatherColorLegend[] Colors, string[] Labels);

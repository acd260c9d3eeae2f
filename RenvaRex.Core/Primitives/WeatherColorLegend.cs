using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Primitives;

/// <summary>
/// One colour of a weather scale and the value it stands for, written in the user's units.
/// </summary>
public record WeatherColorLegend(FAColor Color, string Label);

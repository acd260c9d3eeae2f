/*
 * Names the measurement kinds, from air, water, wind, wave and tide readings to astronomy and fish
 * forecasts, numbered from zero.
 */
namespace RenvaRex.Core.Services.WebApi
{
	public enum MeasureType
	{
		AirTemperature,
		AirPresure,
		Weather,
		Precipitation,
		Visibility,
		WavesHeight,
		WavesPeriod,
		WavesDirection,
		SwellHeight,
		Astronomy,
		AstronomyPhases,
		WaterLevel,
		WaterFlow,
		WaterTemperature,
		WindDirection,
		WindSpeed,
		Gust,
		Humidity,
		Tide,
		TideTimes,
		FishForecast,
		FishForecast30,
	}
}

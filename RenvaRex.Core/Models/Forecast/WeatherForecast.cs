/*
 * Weather model that extends the shared condition with water temperature, precipitation, humidity
 * and pressure. Each reading is a nullable double stored beside a text property, and nothing here
 * formats one into the other, so the code filling the model sets both; a null value marks a
 * reading as unavailable. All setters raise change notifications, and Clear returns every field,
 * the shared ones included, to null or default.
 */
namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Air temperature in the base value, plus water temperature, precipitation, humidity and
    /// pressure, each with its own display text set separately.
    /// </summary>
    public class WeatherForecast : ForecastCondition
    {
        private double? _waterTemperature;
        public double? WaterTemperature
        {
            get => _waterTemperature;
            set { SetProperty(ref _waterTemperature, value); }
        }

        private string _waterTemperatureText;
        public string WaterTemperatureText
        {
            get => _waterTemperatureText;
            set { SetProperty(ref _waterTemperatureText, value); }
        }

        private double? _precipitation;
        public double? Precipitation
        {
            get => _precipitation;
            set { SetProperty(ref _precipitation, value); }
        }

        private string _precipitationText;
        public string PrecipitationText
        {
            get => _precipitationText;
            set { SetProperty(ref _precipitationText, value); }
        }

        private double? _humidity;
        public double? Humidity
        {
            get => _humidity;
            set { SetProperty(ref _humidity, value); }
        }

        private string _humidityText;
        public string HumidityText
        {
            get => _humidityText;
            set { SetProperty(ref _humidityText, value); }
        }

        /// <summary>
        /// This pressure is separate from BarometricPressureForecast, which keeps its reading in
        /// the base ConditionValue instead.
        /// </summary>
        private double? _pressure;
        public double? Pressure
        {
            get => _pressure;
            set { SetProperty(ref _pressure, value); }
        }

        private string _pressureText;
        public string PressureText
        {
            get => _pressureText;
            set { SetProperty(ref _pressureText, value); }
        }

        /// <summary>
        /// base.Clear runs first; every null assignment below notifies on its own, so views bound
        /// to several fields receive one notification per field.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            WaterTemperature = null;
            WaterTemperatureText = null;
            Precipitation = null;
            PrecipitationText = null;
            Humidity = null;
            HumidityText = null;
            Pressure = null;
            PressureText = null;
        }
    }
}

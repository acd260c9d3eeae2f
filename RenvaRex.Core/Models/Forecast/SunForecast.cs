/*
 * Holds one day's sun forecast on top of the shared ForecastCondition values: sunrise, sunset,
 * high noon, daylight length and the civil, nautical and astronomical twilights at dawn and dusk.
 * Each moment is stored twice, as a nullable value and as display text, and each property writes
 * its backing field through the base class's SetProperty. There is no CopyFrom here, so the type
 * cannot be filled from another instance the way the copiable forecasts are. Clear runs the base
 * reset and then nulls all twenty-one sun properties.
 */
using System;

namespace RenvaRex.Core.Models.Forecast
{
    public class SunForecast : ForecastCondition
    {
		/// <summary>
		/// Display text fields come first; each one pairs with the nullable value of the same name
		/// further down, and the two are set independently.
		/// </summary>
		private string _sunriseText;
		public string SunriseText
		{
            get { return _sunriseText; }
            set { SetProperty(ref _sunriseText, value); }
        }

		private string _daylightText;
		public string DaylightText
		{
            get { return _daylightText; }
	        set { SetProperty(ref _daylightText, value); }
		}

		private string _highNoonText;
		public string HighNoonText
		{
			get { return _highNoonText; }
			set { SetProperty(ref _highNoonText, value); }
		}

		private string _sunsetText;
		public string SunsetText
		{
			get { return _sunsetText; }
			set { SetProperty(ref _sunsetText, value); }
		}

		private string _duskCivilTwilightText;
		public string DuskCivilTwilightText
		{
			get { return _duskCivilTwilightText; }
			set { SetProperty(ref _duskCivilTwilightText, value); }
		}

		private string _duskNauticalTwilightText;
		public string DuskNauticalTwilightText
		{
			get { return _duskNauticalTwilightText; }
			set { SetProperty( ref _duskNauticalTwilightText, value); }
		}


		private string _duskAstronomicalTwilightText;
		public string DuskAstronomicalTwilightText
		{
			get { return _duskAstronomicalTwilightText; }
			set { SetProperty(ref _duskAstronomicalTwilightText, value); }
		}

		private string _dawnCivilTwilightText;
		public string DawnCivilTwilightText
		{
			get { return _dawnCivilTwilightText; }
			set { SetProperty(ref _dawnCivilTwilightText, value); }
		}

		private string _dawnNauticalTwilightText;
		public string DawnNauticalTwilightText
		{
			get { return _dawnNauticalTwilightText; }
			set { SetProperty(ref _dawnNauticalTwilightText, value); }
		}

		private string _dawnAstronomicalTwilightText;
		public string DawnAstronomicalTwilightText
		{
			get { return _dawnAstronomicalTwilightText; }
			set { SetProperty( ref _dawnAstronomicalTwilightText, value); }
		}

		/// <summary>
		/// NextDayPhase is text with no value counterpart, so it is the one sun property held only
		/// as a string.
		/// </summary>
		private string _nextDayPhase;
		public string NextDayPhase
		{
            get { return _nextDayPhase; }
            set { SetProperty(ref _nextDayPhase, value); }
        }

		private DateTime? _sunrise;
		public DateTime? Sunrise
		{
            get { return _sunrise; }
            set { SetProperty(ref _sunrise, value); }
        }

		/// <summary>
		/// Daylight is a TimeSpan, a length of time, while the other sun values are DateTime points
		/// in time.
		/// </summary>
		private TimeSpan? _daylight;
		public TimeSpan? Daylight
		{
            get { return _daylight; }
	        set { SetProperty(ref _daylight, value); }
        }

		private DateTime? _highNoon;
		public DateTime? HighNoon
		{
			get { return _highNoon; }
			set { SetProperty(ref _highNoon, value); }
		}

		private DateTime? _sunset;
		public DateTime? Sunset
		{
            get { return _sunset; }
            set { SetProperty(ref _sunset, value); }
        }

        /// <summary>
        /// Dusk and dawn each carry three twilight moments, civil, nautical and astronomical, all
        /// nullable for days when a moment is not set.
        /// </summary>
        private DateTime? _duskCivilTwilight;
	    public DateTime? DuskCivilTwilight
        {
			get { return _duskCivilTwilight; }
			set { SetProperty(ref _duskCivilTwilight, value); }
		}

		private DateTime? _duskNauticalTwilight;
		public DateTime? DuskNauticalTwilight
		{
			get { return _duskNauticalTwilight; }
			set { SetProperty(ref _duskNauticalTwilight, value); }
		}

		private DateTime? _duskAstronomicalTwilight;
		public DateTime? DuskAstronomicalTwilight
		{
            get { return _duskAstronomicalTwilight; }
			set { SetProperty(ref _duskAstronomicalTwilight, value); }
		}

		private DateTime? _dawnCivilTwilight;
		public DateTime? DawnCivilTwilight
		{
			get { return _dawnCivilTwilight; }
			set { SetProperty(ref _dawnCivilTwilight, value); }
		}

		private DateTime? _dawnNauticalTwilight;
		public DateTime? DawnNauticalTwilight
		{
			get { return _dawnNauticalTwilight; }
			set { SetProperty(ref _dawnNauticalTwilight, value); }
		}

		private DateTime? _dawnAstronomicalTwilight;
		public DateTime? DawnAstronomicalTwilight
		{
			get { return _dawnAstronomicalTwilight; }
            set { SetProperty(ref _dawnAstronomicalTwilight, value); }
        }

        /// <summary>
        /// Base reset first, then every sun value and text goes back to null, dusk group, dawn
        /// group, then the remaining day values.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            DuskAstronomicalTwilight = null;
            DuskAstronomicalTwilightText = null;
            DuskCivilTwilight = null;
            DuskCivilTwilightText = null;
            DuskNauticalTwilight = null;
            DuskNauticalTwilightText = null;

            DawnCivilTwilight = null;
            DawnNauticalTwilight = null;
            DawnCivilTwilightText = null;
            DawnAstronomicalTwilight = null;
            DawnNauticalTwilightText = null;
            DawnAstronomicalTwilightText = null;

            Daylight = null;
            DaylightText = null;
            HighNoon = null;
            HighNoonText = null;
            NextDayPhase = null;
            Sunrise = null;
            SunriseText = null;
            Sunset = null;
            SunsetText = null;

        }
    }
}

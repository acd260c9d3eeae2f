/*
 * Holds one fishing forecast on top of the shared condition values of ForecastCondition: three
 * moon and solunar scores, two minor and two major activity windows, and a display string beside
 * each. Every property stores its backing field through the base class's SetProperty. CopyFrom
 * fills this instance from another FishForecast, first the six shared values read through
 * IForecastCondition, then the eighteen fish values. Clear runs the base reset and then nulls the
 * same eighteen. A property added here must also be added to both methods, or copies will keep the
 * target's old value and a cleared forecast will keep its last one.
 */
using System;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Models.Forecast;

namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Copiable through CopyFrom; FishForecastDetail derives from it to add hourly entries of this
    /// same type.
    /// </summary>
    public class FishForecast : ForecastCondition, IForecastConditionCopiable
    {
		/// <summary>
		/// Display text for MoonPhaseScore; the number and its text are separate fields that
		/// callers set independently, and nothing here keeps them in step apart from CopyFrom and
		/// Clear handling them together.
		/// </summary>
		private string _moonPhaseScoreText;
		public string MoonPhaseScoreText
		{
            get => _moonPhaseScoreText;
            set { SetProperty(ref _moonPhaseScoreText, value); }
        }

		private string _moonDistanceScoreText;
		public string MoonDistanceScoreText
		{
            get => _moonDistanceScoreText;
            set { SetProperty(ref _moonDistanceScoreText, value); }
        }

		private string _solunarCoincidenceScoreText;
		public string SolunarCoincidenceScoreText
		{
            get => _solunarCoincidenceScoreText;
            set { SetProperty(ref _solunarCoincidenceScoreText, value); }
        }

		/// <summary>
		/// Each activity window is a text plus a start and an end, three separate properties for
		/// each of the minor and major windows.
		/// </summary>
		private string _minorActivityFirstText;
		public string MinorActivityFirstText
		{
			get => _minorActivityFirstText;
			set { SetProperty(ref _minorActivityFirstText, value); }
		}

		private string _minorActivitySecondText;
		public string MinorActivitySecondText
		{
			get => _minorActivitySecondText;
            set { SetProperty(ref _minorActivitySecondText, value); }
		}

		private string _majorActivityFirstText;
		public string MajorActivityFirstText
		{
			get => _majorActivityFirstText;
            set { SetProperty(ref _majorActivityFirstText, value); }
        }

		/// <summary>
		/// Backs MajorActivitySecondText; the rest of the class reaches it through that property.
		/// </summary>
		private string _najorActivitySecondText;
		public string MajorActivitySecondText
		{
            get => _najorActivitySecondText;
            set { SetProperty(ref _najorActivitySecondText, value); }
        }

		/// <summary>
		/// Scores are nullable, so a forecast with no score yet reads null rather than zero, and
		/// Clear returns them to null.
		/// </summary>
		private double? _moonPhaseScore;
		public double? MoonPhaseScore
		{
			get { return _moonPhaseScore; }
			set { SetProperty( ref _moonPhaseScore, value); }
		}

		private double? _moonDistanceScore;
		public double? MoonDistanceScore
		{
			get { return _moonDistanceScore; }
			set { SetProperty( ref _moonDistanceScore, value); }
		}

		private double? _solunarCoincidenceScore;
		public double? SolunarCoincidenceScore
		{
			get { return _solunarCoincidenceScore; }
			set { SetProperty( ref _solunarCoincidenceScore, value); }
		}

		/// <summary>
		/// Start and end are stored separately; nothing here checks that both are set together or
		/// that the start comes before the end.
		/// </summary>
		private DateTime? _minorActivityFirstStart;
		public DateTime? MinorActivityFirstStart
		{
			get { return _minorActivityFirstStart; }
			set { SetProperty(ref _minorActivityFirstStart, value); }
		}

		private DateTime? _minorActivityFirstEnd;
		public DateTime? MinorActivityFirstEnd
		{
            get { return _minorActivityFirstEnd; }
			set { SetProperty(ref _minorActivityFirstEnd, value); }
		}

		private DateTime? _minorActivitySecondStart;
		public DateTime? MinorActivitySecondStart
		{
			get { return _minorActivitySecondStart; }
			set { SetProperty(ref _minorActivitySecondStart, value); }
		}

		private DateTime? _minorActivitySecondEnd;
		public DateTime? MinorActivitySecondEnd
		{
			get { return _minorActivitySecondEnd; }
            set { SetProperty(ref _minorActivitySecondEnd, value); }
        }

		//----------------------------------
		private DateTime? _majorActivityFirstStart;
		/// <summary>
		/// Major windows have the same shape as the minor ones: nullable start and end, with text
		/// held in the Major…Text properties above.
		/// </summary>
		public DateTime? MajorActivityFirstStart
		{
			get => _majorActivityFirstStart;
            set { SetProperty(ref _majorActivityFirstStart, value); }
        }

		private DateTime? _majorActivityFirstEnd;
		public DateTime? MajorActivityFirstEnd
		{
			get { return _majorActivityFirstEnd; }
			set { SetProperty(ref _majorActivityFirstEnd,value); }
		}

		private DateTime? _majorActivitySecondStart;
		public DateTime? MajorActivitySecondStart
		{
			get { return _majorActivitySecondStart; }
			set { SetProperty( ref _majorActivitySecondStart, value); }
		}

		private DateTime? _majorActivitySecondEnd;
		public DateTime? MajorActivitySecondEnd
		{
			get { return _majorActivitySecondEnd; }
			set { SetProperty( ref _majorActivitySecondEnd, value); }
        }

        /// <summary>
        /// Overwrites this forecast with another one's values; the argument is checked before any
        /// field changes, so a bad argument leaves this instance untouched.
        /// </summary>
        public void CopyFrom(IForecastCondition forecastCopyFrom)
        {
            if (forecastCopyFrom == null)
            {
                throw new ArgumentNullException(nameof(forecastCopyFrom));
            }

            // `is` also matches subclasses, so a FishForecastDetail is accepted as a source, but
            // its HourlyForecast is not copied, and a target's own HourlyForecast is left as it
            // was.
            if (!(forecastCopyFrom is FishForecast))
            {
                throw new ArgumentException($"{nameof(forecastCopyFrom)} is not of type {nameof(FishForecast)}");
            }
            // The six shared values come through the IForecastCondition interface, so they are
            // read the same way for any source type that passed the check above.
            this.ConditionText = forecastCopyFrom.ConditionText;
            this.Coordinates = forecastCopyFrom.Coordinates;
            this.ConditionValue = forecastCopyFrom.ConditionValue;
            this.ConditionValueText = forecastCopyFrom.ConditionValueText;
            this.ConditionIndicator = forecastCopyFrom.ConditionIndicator;
            this.DateTime = forecastCopyFrom.DateTime;
            // Each `as` cast succeeds because of the type check; the copied values are strings and
            // nullable structs, so later changes on one forecast do not show up on the other.
            MinorActivityFirstStart = (forecastCopyFrom as FishForecast).MinorActivityFirstStart;
            MinorActivityFirstEnd = (forecastCopyFrom as FishForecast).MinorActivityFirstEnd;
            MinorActivityFirstText = (forecastCopyFrom as FishForecast).MinorActivityFirstText;
            MinorActivitySecondStart = (forecastCopyFrom as FishForecast).MinorActivitySecondStart;
            MinorActivitySecondEnd = (forecastCopyFrom as FishForecast).MinorActivitySecondEnd;
            MinorActivitySecondText = (forecastCopyFrom as FishForecast).MinorActivitySecondText;
            MajorActivityFirstStart = (forecastCopyFrom as FishForecast).MajorActivityFirstStart;
            MajorActivityFirstEnd = (forecastCopyFrom as FishForecast).MajorActivityFirstEnd;
            MajorActivityFirstText = (forecastCopyFrom as FishForecast).MajorActivityFirstText;
            MajorActivitySecondStart = (forecastCopyFrom as FishForecast).MajorActivitySecondStart;
            MajorActivitySecondEnd = (forecastCopyFrom as FishForecast).MajorActivitySecondEnd;
            MajorActivitySecondText = (forecastCopyFrom as FishForecast).MajorActivitySecondText;
            MoonPhaseScore = (forecastCopyFrom as FishForecast).MoonPhaseScore;
            MoonPhaseScoreText = (forecastCopyFrom as FishForecast).MoonPhaseScoreText;
            MoonDistanceScore = (forecastCopyFrom as FishForecast).MoonDistanceScore;
            MoonDistanceScoreText = (forecastCopyFrom as FishForecast).MoonDistanceScoreText;
            SolunarCoincidenceScore = (forecastCopyFrom as FishForecast).SolunarCoincidenceScore;
            SolunarCoincidenceScoreText = (forecastCopyFrom as FishForecast).SolunarCoincidenceScoreText;
        }

        public override void Clear()
        {
            // The base reset runs first, then every fish-specific value is set to null through its
            // setter.
            base.Clear();

            MinorActivityFirstStart = null;
            MinorActivityFirstEnd = null;
            MinorActivityFirstText = null;
            MinorActivitySecondStart = null;
            MinorActivitySecondEnd = null;
            MinorActivitySecondText = null;
            MajorActivityFirstStart = null;
            MajorActivityFirstEnd = null;
            MajorActivityFirstText = null;
            MajorActivitySecondStart = null;
            MajorActivitySecondEnd = null;
            MajorActivitySecondText = null;
            MoonPhaseScore = null;
            MoonPhaseScoreText = null;
            MoonDistanceScore = null;
            MoonDistanceScoreText = null;
            SolunarCoincidenceScore = null;
            SolunarCoincidenceScoreText = null;

        }
    }
}

/*
 * Holds a tide forecast on top of the shared ForecastCondition values: the previous and next tide
 * directions, a list of high and low points, and two minor and two major activity windows.
 * Properties write their backing fields through the base class's SetProperty, except
 * CurrentTydePhaseDirection, which is a plain auto-property. CopyFrom takes the six shared values,
 * both directions and the eight window times from another TideForecast, and rebuilds the
 * oscillation list. Clear resets the base and then nulls every tide property, including the
 * oscillation list.
 */
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Collections.ObjectModel;

namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// One tide point: its time with offset, optional height, display texts and tide type, all
    /// freely settable.
    /// </summary>
    public class TideOcillation
    {
        public string HeightAndTimeText { get; set; }
        public DateTimeOffset DateTime { get; set; }
        public double? Height { get; set; }
        public string HeightText { get; set; }
        public string TideType { get; set; }
    }
    public class TideForecast : ForecastCondition, IForecastConditionCopiable
    {
		/// <summary>
		/// Starts as an empty collection, so a new forecast can be added to without a null check
		/// until Clear runs.
		/// </summary>
		private ObservableCollection<TideOcillation> _tideOcillations = new();
        /// <summary>
        /// Wraps the source's datum in parentheses, falling back to MLLW when DataSource or its
        /// Datum is null; a datum of X gives "(X)".
        /// </summary>
        public string Datum { get => $"({(DataSource?.Datum ?? "MLLW")})"; }
		private string _nextTideDirection;
		public string NextTideDirection
		{
			get { return _nextTideDirection; }
			set { SetProperty(ref _nextTideDirection, value); }
		}

        private string _prevTideDirection;
        public string PrevTideDirection
        {
            get { return _prevTideDirection; }
            set { SetProperty(ref _prevTideDirection, value); }
        }

        public ObservableCollection<TideOcillation> TideOcillations
        {
            get { return _tideOcillations; }
            set { SetProperty(ref _tideOcillations, value); }
        }

        //----------------------------------------------------------------
        // PATTERNS
        //----------------------------------------------------------------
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
		public DateTime? MajorActivityFirstStart
		{
			get { return _majorActivityFirstStart; }
			set { SetProperty( ref _majorActivityFirstStart, value); }
		}

		private DateTime? _majorActivityFirstEnd;
		public DateTime? MajorActivityFirstEnd
		{
			get { return _majorActivityFirstEnd; }
			set { SetProperty( ref _majorActivityFirstEnd, value); }
		}

		private DateTime? _majorActivitySecondStart;
		public DateTime? MajorActivitySecondStart
		{
			get { return _majorActivitySecondStart; }
			set { SetProperty(ref _majorActivitySecondStart, value); }
		}

		private DateTime? _majorActivitySecondEnd;
		public DateTime? MajorActivitySecondEnd
		{
			get { return _majorActivitySecondEnd; }
			set { SetProperty(ref _majorActivitySecondEnd, value); }
		}

		/// <summary>
		/// Plain auto-property outside SetProperty; CopyFrom leaves it as it was on the target, and
		/// Clear nulls it.
		/// </summary>
		public string CurrentTydePhaseDirection { get; set;  }

			/// <summary>
			/// Overwrites this forecast from another TideForecast; null and wrong-type arguments
			/// throw before anything changes.
			/// </summary>
			public void CopyFrom(IForecastCondition forecastCopyFrom)
        {
            if(forecastCopyFrom == null)
            {
                throw new ArgumentNullException(nameof(forecastCopyFrom));
            }

            // `is` also accepts a TideForecastDetail source, whose HourlyForecast is not copied.
            if (!(forecastCopyFrom is TideForecast))
            {
                throw new ArgumentException($"{nameof(forecastCopyFrom)} is not of type {nameof(TideForecast)}");
            }

            this.Coordinates = forecastCopyFrom.Coordinates;
            this.ConditionText = forecastCopyFrom.ConditionText;
            this.ConditionValue = forecastCopyFrom.ConditionValue;
            this.ConditionValueText = forecastCopyFrom.ConditionValueText;
            this.ConditionIndicator = forecastCopyFrom.ConditionIndicator;
            this.DateTime = forecastCopyFrom.DateTime;
            NextTideDirection = (forecastCopyFrom as TideForecast).NextTideDirection;
            PrevTideDirection = (forecastCopyFrom as TideForecast).PrevTideDirection;
            MinorActivityFirstStart = (forecastCopyFrom as TideForecast).MinorActivityFirstStart;
            MinorActivityFirstEnd = (forecastCopyFrom as TideForecast).MinorActivityFirstEnd;
            MinorActivitySecondStart = (forecastCopyFrom as TideForecast).MinorActivitySecondStart;
            MinorActivitySecondEnd = (forecastCopyFrom as TideForecast).MinorActivitySecondEnd;
            MajorActivityFirstStart = (forecastCopyFrom as TideForecast).MajorActivityFirstStart;
            MajorActivityFirstEnd = (forecastCopyFrom as TideForecast).MajorActivityFirstEnd;
            MajorActivitySecondStart = (forecastCopyFrom as TideForecast).MajorActivitySecondStart;
            MajorActivitySecondEnd = (forecastCopyFrom as TideForecast).MajorActivitySecondEnd;

            // The collection is new, so adding or removing on one forecast does not affect the
            // other, but the TideOcillation items are class instances shared by both; a null
            // source list becomes an empty one.
            var toCopyFrom = forecastCopyFrom as TideForecast;
            this.TideOcillations = toCopyFrom?.TideOcillations != null ?
                new ObservableCollection<TideOcillation>(toCopyFrom?.TideOcillations) :
                new ObservableCollection<TideOcillation>();
        }

        /// <summary>
        /// Base reset first, then every tide property goes back to null.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

          
            NextTideDirection = null;
            PrevTideDirection = null;
            // After Clear the oscillation list is null, not empty, unlike a freshly built
            // forecast, so readers must handle both.
            TideOcillations = null;
            MinorActivityFirstStart = null;
            MinorActivityFirstEnd = null;
            MinorActivitySecondStart = null;
            MinorActivitySecondEnd = null;
            MajorActivityFirstStart = null;
            MajorActivityFirstEnd = null;
            MajorActivitySecondStart = null;
            MajorActivitySecondEnd = null;
            CurrentTydePhaseDirection = null;
        }
    }
}

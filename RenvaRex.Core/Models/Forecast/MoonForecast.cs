/*
 * Moon forecast model that extends the shared condition with the moon's age and distance, the next
 * new moon, next and previous full moon, moonrise and moonset, and the times the moon is underfoot
 * and overhead. Every value is nullable and paired with a separate text property; nothing here
 * formats one into the other, so whatever fills the object must set both, and a null value marks
 * that item as unavailable. Each setter raises a change notification through SetProperty, and
 * Clear empties the base fields and then every field declared here.
 */
using System;

namespace RenvaRex.Core.Models.Forecast
{
    /// <summary>
    /// Moon illumination in the base value, plus age, distance, phase dates and rise/set times, each
    /// with a display text set on its own.
    /// </summary>
    public class MoonForecast : ForecastCondition
    {
        /// <summary>
        /// Null means the age is unknown, which keeps it distinct from an age of zero.
        /// </summary>
        private double? _moonAge;
        public double? MoonAge
        {
            get => _moonAge;
            set { SetProperty(ref _moonAge, value); }
        }

        private string _moonAgeText;
        public string MoonAgeText
        {
            get => _moonAgeText;
            set { SetProperty(ref _moonAgeText, value); }
        }

        private double? _moonDistance;
        public double? MoonDistance
        {
            get => _moonDistance;
            set { SetProperty(ref _moonDistance, value); }
        }

        private string _moonDistanceText;
        public string MoonDistanceText
        {
            get => _moonDistanceText;
            set { SetProperty(ref _moonDistanceText, value); }
        }

        /// <summary>
        /// Phase dates and rise/set times are DateTime, unlike the base DateTime property's
        /// DateTimeOffset, so they carry no offset of their own.
        /// </summary>
        private DateTime? _nextNewMoon;
        public DateTime? NextNewMoon
        {
            get => _nextNewMoon;
            set { SetProperty(ref _nextNewMoon, value); }
        }

        private string _nextNewMoonText;
        public string NextNewMoonText
        {
            get => _nextNewMoonText;
            set { SetProperty(ref _nextNewMoonText, value); }
        }

        private DateTime? _nextFullMoon;
        public DateTime? NextFullMoon
        {
            get => _nextFullMoon;
            set { SetProperty(ref _nextFullMoon, value); }
        }

        private string _nextFullMoonText;
        public string NextFullMoonText
        {
            get => _nextFullMoonText;
            set { SetProperty(ref _nextFullMoonText, value); }
        }

        private DateTime? _prevFullMoon;
        public DateTime? PrevFullMoon
        {
            get => _prevFullMoon;
            set { SetProperty(ref _prevFullMoon, value); }
        }

        private string _prevFullMoonText;
        public string PrevFullMoonText
        {
            get => _prevFullMoonText;
            set { SetProperty(ref _prevFullMoonText, value); }
        }

        /// <summary>
        /// Moonrise and Moonset are nullable; a null value means no time is set, which is also what
        /// Clear restores.
        /// </summary>
        private DateTime? _moonrise;
        public DateTime? Moonrise
        {
            get => _moonrise;
            set { SetProperty(ref _moonrise, value); }
        }

        private string _moonriseText;
        public string MoonriseText
        {
            get => _moonriseText;
            set { SetProperty(ref _moonriseText, value); }
        }

        private DateTime? _moonset;
        public DateTime? Moonset
        {
            get => _moonset;
            set { SetProperty(ref _moonset, value); }
        }

        private string _moonsetText;
        public string MoonsetText
        {
            get => _moonsetText;
            set { SetProperty(ref _moonsetText, value); }
        }

        /// <summary>
        /// Underfoot and overhead times follow the same pattern: a nullable DateTime paired with
        /// its own display text.
        /// </summary>
        private DateTime? _moonUnderFoot;
        public DateTime? MoonUnderFoot
        {
            get => _moonUnderFoot;
            set { SetProperty(ref _moonUnderFoot, value); }
        }

        private string _moonUnderFootText;
        public string MoonUnderFootText
        {
            get => _moonUnderFootText;
            set { SetProperty(ref _moonUnderFootText, value); }
        }

        private DateTime? _moonOverhead;
        public DateTime? MoonOverhead
        {
            get => _moonOverhead;
            set { SetProperty(ref _moonOverhead, value); }
        }

        private string _moonOverheadText;
        public string MoonOverheadText
        {
            get => _moonOverheadText;
            set { SetProperty(ref _moonOverheadText, value); }
        }

        /// <summary>
        /// Runs base.Clear first so the shared fields reset too; each assignment below raises its
        /// own notification, so a bound view sees one change per field rather than a single change
        /// for the whole reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            MoonAge = null;
            MoonAgeText = null;
            MoonDistance = null;
            MoonDistanceText = null;
            NextNewMoon = null;
            NextNewMoonText = null;
            NextFullMoon = null;
            NextFullMoonText = null;
            PrevFullMoon = null;
            PrevFullMoonText = null;
            Moonrise = null;
            MoonriseText = null;
            Moonset = null;
            MoonsetText = null;
            MoonUnderFoot = null;
            MoonUnderFootText = null;
            MoonOverhead = null;
            MoonOverheadText = null;
        }
    }
}

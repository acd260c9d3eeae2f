/*
 * Stores a business page's weekly hours as fourteen nullable times, an opening time and a closing
 * time for each weekday from Monday to Sunday.
 */
namespace RenvaRex.Core.Models.FAPages
{
    using System;

    /// <summary>
    /// Opening and closing time of a page's business for each weekday; null means closed that day.
    /// </summary>
    public class FAPageCustomBusinessHours
    {
        /// <summary>
        /// Each day's opening and closing values are separate properties, so one can be null while
        /// the other is set.
        /// </summary>
        public TimeSpan? MondayOpeningHour { get; set; }
        public TimeSpan? MondayClosingHour { get; set; }
        public TimeSpan? TuesdayOpeningHour { get; set; }
        public TimeSpan? TuesdayClosingHour { get; set; }
        public TimeSpan? WednesdayOpeningHour { get; set; }
        public TimeSpan? WednesdayClosingHour { get; set; }
        public TimeSpan? ThursdayOpeningHour { get; set; }
        public TimeSpan? ThursdayClosingHour { get; set; }
        public TimeSpan? FridayOpeningHour { get; set; }
        public TimeSpan? FridayClosingHour { get; set; }
        public TimeSpan? SaturdayOpeningHour { get; set; }
        public TimeSpan? SaturdayClosingHour { get; set; }
        public TimeSpan? SundayOpeningHour { get; set; }
        public TimeSpan? SundayClosingHour { get; set; }
    }
}

/*
 * Maps a numeric chart axis value to the Data entry whose hour equals the truncated value, and
 * returns that hour's time text, or "Now" for the current hour. The shown derived formatters use
 * this for the last line of their labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Forecast;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Utilities.Forecast
{
    public class HourValueFormatter<T> where T : class, IForecastCondition
    {
        private IPreferences _preferences;

        public ILog Log { get; }

        public HourValueFormatter(IPreferences preferences, ILog log)
        {
            Log = log;
            _preferences = preferences;
        }

        public virtual IList<T> Data { get; set; }

        public string GetFormattedValue(double value)
        {
            try
            {
                var selectedItem = Data?.SingleOrDefault(c => c.DateTime.Hour == (int)value);
                if (selectedItem == null)
                    return "";

                var result = IsNow(selectedItem) ? "Now" : selectedItem.DateTime.ToTimeString(_preferences.UserPreferences.TimeFormat.Id) ?? "";
                // With AM/PM, every ":00" is removed, so a string "3:00 PM" would become "3 PM";
                // "Now" is unaffected.
                if (_preferences.UserPreferences.TimeFormat.Id == TimeFormat.AMPM)
                    result = result.Replace(":00", "");

                return result;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                return "";
            }
        }

        /// <summary>
        /// Shifts UtcNow by the item's own offset, then compares hour and date. An item at 12:xx
        /// +02:00 counts as now when UTC is 10:30 on the same date.
        /// </summary>
        private bool IsNow (T item)
        {
            return (item.DateTime.Hour == (DateTime.UtcNow + item.DateTime.Offset).Hour && item.DateTime.Date == (DateTime.UtcNow + item.DateTime.Offset).Date);
        }
    }
}

using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace RenvaRex.Droid.Views.FAPages.Controls
{
    /// <summary>
    /// Editor of one weekday's custom business hours: the opening and the closing hour, null when
    /// the business is closed that day. A change of either hour is reported through its Changed
    /// event, which the two-way target bindings pass back to the view model.
    /// </summary>
    public class DayCustomBusinessHoursEditView : LinearLayout
    {
        private TimeSpan? _openingHour;
        private TimeSpan? _closingHour;

        public DayCustomBusinessHoursEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected DayCustomBusinessHoursEditView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler OpeningHourChanged;

        public event EventHandler ClosingHourChanged;

        public TimeSpan? OpeningHour
        {
            get => _openingHour;
            set
            {
                if (_openingHour == value)
                    return;

                _openingHour = value;
                OpeningHourChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TimeSpan? ClosingHour
        {
            get => _closingHour;
            set
            {
                if (_closingHour == value)
                    return;

                _closingHour = value;
                ClosingHourChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

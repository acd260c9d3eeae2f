// Stand-in for Mono.Android (no Android workload here): Android.Widget.DatePicker, a picker that keeps its date and range.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget;

public partial class DatePicker : FrameLayout
{
    public DatePicker(Context context)
        : base(context)
    {
    }

    public DatePicker(Context context, IAttributeSet attrs)
        : base(context, attrs)
    {
    }

    public DatePicker(Context context, IAttributeSet attrs, int defStyleAttr)
        : base(context, attrs, defStyleAttr)
    {
    }

    public DatePicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        : base(context, attrs, defStyleAttr, defStyleRes)
    {
    }

    protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public long MinDate { get; set; }

    public long MaxDate { get; set; }

    public bool CalendarViewShown { get; set; }

    public bool SpinnersShown { get; set; }

    public int Year { get; private set; }

    public int Month { get; private set; }

    public int DayOfMonth { get; private set; }

    /// <summary>
    /// This stub stores the values as given, while Android clamps the date into MinDate to MaxDate
    /// and notifies its date-changed listener.
    /// </summary>
    public void UpdateDate(int year, int month, int dayOfMonth)
    {
        Year = year;
        Month = month;
        DayOfMonth = dayOfMonth;
    }
}

// Stand-in for Mono.Android (no Android workload here): Android.App.DatePickerDialog; Click on the positive button sets the date it was opened with.
using Android.Content;
using Android.Widget;

namespace Android.App;

public partial class DatePickerDialog : AlertDialog
{
    public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
        : this(context, 0, listener, year, month, dayOfMonth)
    {
    }

    public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth)
        : base(context, themeResId)
    {
        DatePicker = new DatePicker(context);
        SetButton((int)DialogButtonType.Positive, (s, e) => listener?.OnDateSet(DatePicker, year, monthOfYear, dayOfMonth));
        SetButton((int)DialogButtonType.Negative, (s, e) => Cancel());
    }

    public DatePicker DatePicker { get; }
}

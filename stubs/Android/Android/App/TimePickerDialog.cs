// Stand-in for Mono.Android (no Android workload here): Android.App.TimePickerDialog; Click on the positive button sets the time it was opened with.
using Android.Content;
using Android.Widget;

namespace Android.App;

public partial class TimePickerDialog : AlertDialog
{
    public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
        : base(context, themeResId)
    {
        var picker = new TimePicker(context);
        SetButton((int)DialogButtonType.Positive, (s, e) => listener?.OnTimeSet(picker, hourOfDay, minute));
        SetButton((int)DialogButtonType.Negative, (s, e) => Cancel());
    }
}

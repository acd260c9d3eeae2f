// Stand-in for Mono.Android (no Android workload here): Android.App.TimePickerDialog.IOnTimeSetListener.
using Android.Runtime;
using Android.Widget;

namespace Android.App;

public partial class TimePickerDialog
{
    public interface IOnTimeSetListener : IJavaObject
    {
        void OnTimeSet(TimePicker view, int hourOfDay, int minute);
    }
}

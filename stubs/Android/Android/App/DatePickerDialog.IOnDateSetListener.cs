// Stand-in for Mono.Android (no Android workload here): Android.App.DatePickerDialog.IOnDateSetListener.
using Android.Runtime;
using Android.Widget;

namespace Android.App;

public partial class DatePickerDialog
{
    public interface IOnDateSetListener : IJavaObject
    {
        void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
    }
}

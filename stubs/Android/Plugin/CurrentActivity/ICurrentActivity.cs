// Stand-in for the CurrentActivity plugin (not served for net10.0 here): Plugin.CurrentActivity.ICurrentActivity, the activity on top.
using Android.App;

namespace Plugin.CurrentActivity;

public interface ICurrentActivity
{
    Activity Activity { get; set; }
}

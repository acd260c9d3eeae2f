// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.ViewPager.Widget.ViewPager.PageSelectedEventArgs.
namespace AndroidX.ViewPager.Widget;

public partial class ViewPager
{
    public class PageSelectedEventArgs : EventArgs
    {
        public PageSelectedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }
}

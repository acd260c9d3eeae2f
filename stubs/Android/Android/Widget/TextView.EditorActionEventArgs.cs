// Stand-in for Mono.Android (no Android workload here): Android.Widget.TextView.EditorActionEventArgs.
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget;

public partial class TextView
{
    public class EditorActionEventArgs : EventArgs
    {
        public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
        {
            Handled = handled;
            ActionId = actionId;
            Event = e;
        }

        public bool Handled { get; set; }

        public ImeAction ActionId { get; }

        public KeyEvent Event { get; }
    }
}

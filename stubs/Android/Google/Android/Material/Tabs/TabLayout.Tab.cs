// Stand-in for the Material Components binding (no Android workload here): Google.Android.Material.Tabs.TabLayout.Tab.
using Java.Lang;

namespace Google.Android.Material.Tabs;

public partial class TabLayout
{
    public class Tab : Java.Lang.Object
    {
        private readonly TabLayout _parent;

        internal Tab(TabLayout parent)
        {
            _parent = parent;
        }

        public int Position => _parent?.PositionOf(this) ?? -1;

        public ICharSequence TextFormatted { get; set; }

        public string Text
        {
            get => TextFormatted?.ToString();
            set => TextFormatted = value == null ? null : new Java.Lang.String(value);
        }

        public global::Android.Views.View CustomView { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public bool IsSelected => _parent?._selected == this;

        /// <summary>
        /// Only stores the text; the Material tab also refreshes its on-screen tab view, which this
        /// stub does not have.
        /// </summary>
        public Tab SetText(ICharSequence text)
        {
            TextFormatted = text;
            return this;
        }

        public Tab SetText(string text)
        {
            Text = text;
            return this;
        }

        public Tab SetCustomView(global::Android.Views.View view)
        {
            CustomView = view;
            return this;
        }

        /// <summary>
        /// Selects this tab, as a tap on it does.
        /// </summary>
        public void Select() => _parent?.SelectTab(this);
    }
}

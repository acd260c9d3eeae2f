// Stand-in for Mono.Android (no Android workload here): Android.Content.ClipData.Item.
namespace Android.Content;

public partial class ClipData
{
    public class Item : Java.Lang.Object
    {
        public Item(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public Android.Net.Uri Uri { get; }
    }
}

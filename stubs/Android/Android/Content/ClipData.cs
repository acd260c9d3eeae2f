// Stand-in for Mono.Android (no Android workload here): Android.Content.ClipData.
namespace Android.Content;

public partial class ClipData : Java.Lang.Object
{
    readonly List<Item> _items = new();

    /// <summary>
    /// Label and MIME types are dropped, unlike Android.
    /// </summary>
    public ClipData(string label, string[] mimeTypes, Item item)
    {
        _items.Add(item);
    }

    public int ItemCount => _items.Count;

    public static ClipData NewPlainText(string label, string text) => new ClipData(label, new[] { "text/plain" }, new Item(text));

    public Item GetItemAt(int index) => _items[index];
}

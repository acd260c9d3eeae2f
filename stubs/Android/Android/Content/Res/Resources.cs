// Stand-in for Mono.Android (no Android workload here): Android.Content.Res.Resources. Strings come from the app's Resources/values/strings.xml; other resource values are not loaded here: lookups give 0 or null, and the screen is the stand-in phone screen.
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res;

public partial class Resources : Java.Lang.Object
{
    internal Resources()
    {
    }

    public DisplayMetrics DisplayMetrics { get; } = DisplayMetrics.ForStandInScreen();

    public float GetDimension(int id) => 0;

    public int GetDimensionPixelSize(int id) => 0;

    public Drawable GetDrawable(int id) => null;

    static Dictionary<int, string> _strings;

    /// <summary>
    /// The app's string of that id: the ids are those of the app's Resource class
    /// (_Microsoft.Android.Resource.Designer.Resource.String, as the Android build makes it) and the
    /// texts those of its Resources/values/strings.xml, which the app's assembly carries as "strings.xml".
    /// </summary>
    public string GetString(int id) => (_strings ??= LoadStrings())[id];

    static Dictionary<int, string> LoadStrings()
    {
        var app = Android.App.Application.Context.GetType().Assembly;
        var texts = XDocument.Load(app.GetManifestResourceStream("strings.xml")).Root.Elements("string")
            .ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        return app.GetType("_Microsoft.Android.Resource.Designer.Resource+String").GetFields()
            .Where(f => texts.ContainsKey(f.Name))
            .ToDictionary(f => (int)f.GetRawConstantValue(), f => texts[f.Name]);
    }

    public int GetIdentifier(string name, string defType, string defPackage) => 0;
}

// Stand-in for Mono.Android (no Android workload here): Android.Content.Intent, an action or an activity class plus extras. An intent that names an activity class of this program, or that one of its activities' intent filters takes, is started by the stand-in host (Android.App.ActivityHost); other intents (viewing, sharing, picking) find no other app here.
using Android.OS;

namespace Android.Content;

public class Intent : Java.Lang.Object, IParcelable
{
    public const string ActionView = "android.intent.action.VIEW";
    public const string ActionSend = "android.intent.action.SEND";
    public const string ActionSendto = "android.intent.action.SENDTO";
    public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
    public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
    public const string ActionChooser = "android.intent.action.CHOOSER";
    public const string CategoryOpenable = "android.intent.category.OPENABLE";
    public const string CategoryDefault = "android.intent.category.DEFAULT";
    public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
    public const string ExtraText = "android.intent.extra.TEXT";
    public const string ExtraStream = "android.intent.extra.STREAM";
    public const string ExtraSubject = "android.intent.extra.SUBJECT";
    public const string ExtraEmail = "android.intent.extra.EMAIL";
    public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
    public const string ExtraIntent = "android.intent.extra.INTENT";
    public const string ExtraTitle = "android.intent.extra.TITLE";

    readonly List<string> _categories = new();
    Bundle _extras;

    public Intent()
    {
    }

    public Intent(string action)
    {
        Action = action;
    }

    public Intent(string action, Android.Net.Uri uri)
    {
        Action = action;
        Data = uri;
    }

    public Intent(Context packageContext, Type type)
    {
        Component = new ComponentName(packageContext, type);
    }

    public string Action { get; set; }

    public Android.Net.Uri Data { get; set; }

    public string Type { get; set; }

    public ActivityFlags Flags { get; set; }

    public ComponentName Component { get; set; }

    public string Package { get; set; }

    public ClipData ClipData { get; set; }

    /// <summary>A copy of the extras, or null when there are none (as in Android).</summary>
    public Bundle Extras => _extras == null ? null : new Bundle(_extras);

    public static Intent CreateChooser(Intent target, string title)
    {
        var chooser = new Intent(ActionChooser);
        chooser.PutExtra(ExtraIntent, target);
        chooser.PutExtra(ExtraTitle, title);
        return chooser;
    }

    public Intent SetAction(string action)
    {
        Action = action;
        return this;
    }

    public Intent SetType(string type)
    {
        // Data is kept here; Android's setType clears data set earlier.
        Type = type;
        return this;
    }

    public Intent SetDataAndType(Android.Net.Uri data, string type)
    {
        Data = data;
        Type = type;
        return this;
    }

    public Intent SetPackage(string packageName)
    {
        Package = packageName;
        return this;
    }

    public Intent AddFlags(ActivityFlags flags)
    {
        Flags |= flags;
        return this;
    }

    public Intent AddCategory(string category)
    {
        // Duplicates are kept here; Android holds categories in a set.
        _categories.Add(category);
        return this;
    }

    /// <summary>The activity that would handle this intent: only intents naming an activity class resolve here.</summary>
    public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm) => Component;

    Intent Put(string name, object value)
    {
        (_extras ??= new Bundle()).PutValue(name, value);
        return this;
    }

    public Intent PutExtra(string name, string value) => Put(name, value);

    public Intent PutExtra(string name, bool value) => Put(name, value);

    public Intent PutExtra(string name, int value) => Put(name, value);

    public Intent PutExtra(string name, long value) => Put(name, value);

    public Intent PutExtra(string name, double value) => Put(name, value);

    public Intent PutExtra(string name, string[] value) => Put(name, value);

    public Intent PutExtra(string name, IParcelable value) => Put(name, value);

    public Intent PutExtras(Bundle extras)
    {
        (_extras ??= new Bundle()).PutAll(extras);
        return this;
    }

    public string GetStringExtra(string name) => _extras?.GetString(name);

    public int GetIntExtra(string name, int defaultValue) => _extras?.GetInt(name, defaultValue) ?? defaultValue;

    public double GetDoubleExtra(string name, double defaultValue) => _extras?.GetValue(name) is double value ? value : defaultValue;

    public Java.Lang.Object GetParcelableExtra(string name) => _extras?.GetValue(name) as Java.Lang.Object;

    public IList<IParcelable> GetParcelableArrayListExtra(string name) => _extras?.GetValue(name) as IList<IParcelable>;

    public override string ToString() => $"Intent {{ act={Action} dat={Data} cmp={Component?.ClassName} }}";
}

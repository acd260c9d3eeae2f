// Stand-in for Mono.Android (no Android workload here): Android.Content.Context. Every context of the program shares one set of resources, one content resolver and the system services; its cache and files folders are real folders under Android.App.Application.DataDirectory.
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content;

public abstract class Context : Java.Lang.Object
{
    public const string AlarmService = "alarm";

    public const string AudioService = "audio";
    public const string ClipboardService = "clipboard";
    public const string ConnectivityService = "connectivity";
    public const string InputMethodService = "input_method";
    public const string LayoutInflaterService = "layout_inflater";
    public const string LocationService = "location";
    public const string NotificationService = "notification";
    public const string SensorService = "sensor";
    public const string TelephonyService = "phone";
    public const string VibratorService = "vibrator";
    public const string WindowService = "window";

    static readonly Resources _resources = new();
    static readonly Resources.Theme _theme = new();
    static readonly ContentResolver _contentResolver = new();
    static readonly PackageManager _packageManager = new();
    static readonly Dictionary<string, Java.Lang.Object> _services = new();

    protected Context()
    {
    }

    protected Context(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public virtual Resources Resources => _resources;

    public virtual Resources.Theme Theme => _theme;

    public virtual ContentResolver ContentResolver => _contentResolver;

    public virtual PackageManager PackageManager => _packageManager;

    public virtual string PackageName => Android.App.Application.PackageNameValue;

    public virtual ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();

    public virtual Context ApplicationContext => Android.App.Application.Context;

    public virtual Looper MainLooper => Looper.MainLooper;

    public virtual Java.IO.File CacheDir => DataFolder("cache");

    public virtual Java.IO.File FilesDir => DataFolder("files");

    public virtual Java.IO.File GetExternalFilesDir(string type) => DataFolder(type == null ? "external/files" : Path.Combine("external", "files", type));

    static Java.IO.File DataFolder(string name)
    {
        var path = Path.Combine(Android.App.Application.DataDirectory, name);
        Directory.CreateDirectory(path);
        return new Java.IO.File(path);
    }

    /// <summary>The service of that name (one per program; a layout inflater per context), or null for a service that does not exist here.</summary>
    public virtual Java.Lang.Object GetSystemService(string name)
    {
        if (name == LayoutInflaterService)
            return Android.Views.LayoutInflater.From(this);
        lock (_services)
        {
            if (!_services.TryGetValue(name, out var service))
            {
                service = name switch
                {
                    AlarmService => new Android.App.AlarmManager(),
                    AudioService => new Android.Media.AudioManager(),
                    ClipboardService => new ClipboardManager(),
                    ConnectivityService => new Android.Net.ConnectivityManager(),
                    InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    LocationService => new Android.Locations.LocationManager(),
                    NotificationService => new Android.App.NotificationManager(),
                    SensorService => new Android.Hardware.SensorManager(),
                    TelephonyService => new Android.Telephony.TelephonyManager(),
                    VibratorService => new Vibrator(),
                    WindowService => new Android.Views.WindowManager(),
                    _ => null,
                };
                if (service == null)
                    return null;
                _services[name] = service;
            }
            return service;
        }
    }

    /// <summary>Starts the activity an intent names (see Android.App.ActivityHost); other intents find no app here.</summary>
    public virtual void StartActivity(Intent intent) => Android.App.ActivityHost.Start(this, intent, -1);

    public string GetString(int resId) => Resources.GetString(resId);

    /// <summary>
    /// Does nothing here, unlike Android, which applies the theme to this context.
    /// </summary>
    public virtual void SetTheme(int resid)
    {
    }

    /// <summary>The shared preferences in which the device keeps the app's answered permission prompts (see Activity.RequestPermissions).</summary>
    internal const string RuntimePermissions = "runtime-permissions";

    /// <summary>Granted once allowed at a prompt; denied before and when refused.</summary>
    public virtual Permission CheckSelfPermission(string permission) => SharedPreferences.Get(RuntimePermissions).GetBoolean(permission, false) ? Permission.Granted : Permission.Denied;

    public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

    /// <summary>
    /// These overloads ignore the attributes, set and styles and give an empty array, where Android
    /// resolves each attribute from the theme.
    /// </summary>
    public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();

    public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray();

    public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray();

    public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray();
}

// Stand-in for Mono.Android (no Android workload here): Android.Util.Log, written to the console's error stream.
namespace Android.Util;

/// <summary>
/// Every level returns the character count of the whole level/tag: message line, not the byte count
/// Android's logger reports.
/// </summary>
public sealed class Log : Java.Lang.Object
{
    public static int Debug(string tag, string msg) => Write("D", tag, msg);

    public static int Error(string tag, string msg) => Write("E", tag, msg);

    public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));

    public static int Info(string tag, string msg) => Write("I", tag, msg);

    public static int Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));

    public static int Verbose(string tag, string msg) => Write("V", tag, msg);

    public static int Warn(string tag, string msg) => Write("W", tag, msg);

    public static int Warn(string tag, string format, params object[] args) => Write("W", tag, string.Format(format, args));

    static int Write(string level, string tag, string msg)
    {
        var line = $"{level}/{tag}: {msg}";
        Console.Error.WriteLine(line);
        return line.Length;
    }
}

namespace RenvaRex.Core.Services;

/// <summary>
/// Writes to the platform's own log under a tag.
/// </summary>
public interface INativeLogging
{
    void NativeError(string tag, string message);

    void NativeInfo(string tag, string message);

    void NativeWarning(string tag, string message);
}

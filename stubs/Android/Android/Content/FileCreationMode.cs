// Stand-in for Mono.Android (no Android workload here): Android.Content.FileCreationMode.
namespace Android.Content;

[Flags]
public enum FileCreationMode
{
    Private = 0,
    Append = 0x8000,
}

/*
 * Holds a value that is already present, so ILazyItem's default LoadAsync returns it unchanged;
 * implicit conversions wrap and unwrap it.
 */
namespace RenvaRex.Core.Utilities.AsyncDataLoader;

public class LazyItem<T> : ILazyItem<T>
{
    public T LoadedData { get; set; }

    public LazyItem(T data) =>
        LoadedData = data;

    public LazyItem()
    {
    }

    public override string ToString() =>
        LoadedData?.ToString();

    public static implicit operator LazyItem<T>(T data) =>
        new LazyItem<T>(data);

    public static implicit operator T(LazyItem<T> data) =>
        data != null ? data.LoadedData : default;

    /// <summary>
    /// A null wrapper or null data compares unequal to anything, so == gives false and != gives
    /// true.
    /// </summary>
    public static bool operator ==(LazyItem<T> a, T b) =>
        a?.LoadedData?.Equals(b) == true;

    public static bool operator !=(LazyItem<T> a, T b) =>
        a?.LoadedData?.Equals(b) != true;

    public override int GetHashCode() =>
        LoadedData?.GetHashCode() ?? 0;
}

namespace RenvaRex.Core.Models.Marketing;

/// <summary>
/// An ad made by platform code from an SDK object of type T.
/// </summary>
public class Ad<T> : Ad where T : class
{
    public Ad(T platformAd) : base(platformAd)
    {
    }
}

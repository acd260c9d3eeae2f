namespace RenvaRex.Core.Utilities;

public static class GuidHelpers
{
    /// <summary>
    /// The guid as 32 lowercase hex digits without dashes, the form used for ids made on the
    /// device.
    /// </summary>
    public static string ToStringID(Guid guid) => guid.ToString("N");
}

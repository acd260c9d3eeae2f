namespace RenvaRex.Core.Utilities.Monetization;

/// <summary>
/// The store could not give the products asked for.
/// </summary>
public class InAppProductException : Exception
{
    public InAppProductException(string message) : base(message)
    {
    }
}

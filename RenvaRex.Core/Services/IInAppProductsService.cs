namespace RenvaRex.Core.Services
{
    /// <summary>
    /// The store products the app sells.
    /// </summary>
    public interface IInAppProductsService
    {
    }
}

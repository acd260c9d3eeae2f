namespace RenvaRex.Core.Services
{
    /// <summary>
    /// The store products the app sells. The more menu holds it; nothing is read from it, and the
    /// store here sells nothing.
    /// </summary>
    public class InAppProductsService : IInAppProductsService
    {
    }
}

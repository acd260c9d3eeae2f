/*
 * An item linked to a settable IAdConnector that can produce its unified ad data.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdConnectedItem
    {
        IAdConnector AdConnector { get; set; }

        IUnifiedAdData GetAdData();
    }
}

namespace RenvaRex.Core.Utilities.Monetization;

/// <summary>
/// The purchase tokens the backend has already been told of.
/// </summary>
public interface IPurchaseHistoryStorage
{
    void Add(string purchaseToken);

    bool Exist(string purchaseToken);
}

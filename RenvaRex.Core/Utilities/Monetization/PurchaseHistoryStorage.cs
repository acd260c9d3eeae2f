using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Monetization;

/// <summary>
/// Keeps the purchase tokens the backend has been told of in the preferences, as a JSON list, so
/// a token is reported once even across restarts.
/// </summary>
public class PurchaseHistoryStorage : IPurchaseHistoryStorage
{
    private const string PurchaseHistoryKey = "PurchaseHistory";

    private readonly IPreferences _preferences;
    private readonly IJsonService _jsonService;
    private readonly object _lock = new object();

    public PurchaseHistoryStorage(IPreferences preferences, IJsonService jsonService)
    {
        _preferences = preferences;
        _jsonService = jsonService;
    }

    public void Add(string purchaseToken)
    {
        lock (_lock)
        {
            var tokens = ReadTokens();
            if (tokens.Contains(purchaseToken))
            {
                return;
            }

            tokens.Add(purchaseToken);
            _preferences.SetString(PurchaseHistoryKey, _jsonService.SerializeObject(tokens));
        }
    }

    public bool Exist(string purchaseToken)
    {
        lock (_lock)
        {
            return ReadTokens().Contains(purchaseToken);
        }
    }

    private List<string> ReadTokens()
    {
        var json = _preferences.GetString(PurchaseHistoryKey, null);
        return string.IsNullOrEmpty(json) ? new List<string>() : _jsonService.DeserializeObject<List<string>>(json) ?? new List<string>();
    }
}

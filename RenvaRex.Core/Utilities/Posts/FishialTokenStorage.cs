/*
 * Holds the most recently set access token in memory. GetAccessToken returns null until
 * SetAccessToken is first called.
 */
namespace RenvaRex.Core.Utilities.Posts;

public class FishialTokenStorage : IFishialTokenStorage
{
    private string _accessToken;

    public void SetAccessToken(string accessToken)
    {
        _accessToken = accessToken;
    }

    public string GetAccessToken()
    {
        return _accessToken;
    }
}

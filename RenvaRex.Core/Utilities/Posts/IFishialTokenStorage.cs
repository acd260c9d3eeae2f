/*
 * Stores and returns a single access token string through a setter and getter pair.
 */
namespace RenvaRex.Core.Utilities.Posts;

public interface IFishialTokenStorage
{
    void SetAccessToken(string accessToken);
    string GetAccessToken();
}

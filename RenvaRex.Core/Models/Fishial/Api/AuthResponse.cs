namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// Answer of the recognition API's token request.
/// </summary>
public class AuthResponse
{
    public string AccessToken { get; set; }
}

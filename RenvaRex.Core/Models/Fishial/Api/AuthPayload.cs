namespace RenvaRex.Core.Models.Fishial.Api;

/// <summary>
/// Body of the recognition API's token request.
/// </summary>
public class AuthPayload
{
    public string ClientId { get; set; }

    public string ClientSecret { get; set; }
}

namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// The ad placement values a list response carries in its headers.
/// </summary>
public class AdResponseHeaders
{
    public AdResponseHeaders(string responseId, int? adsPlacementIndex)
    {
        ResponseId = responseId;
        AdsPlacementIndex = adsPlacementIndex;
    }

    public string ResponseId { get; }

    public int? AdsPlacementIndex { get; }
}

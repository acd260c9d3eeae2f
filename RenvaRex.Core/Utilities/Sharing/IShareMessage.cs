/*
 * Holds the URL, image URL, title and text of something to share, with extra parameters set by
 * key.
 */
namespace RenvaRex.Core.Utilities.Sharing;

public interface IShareMessage
{
    string Url { get; }

    string ImageUrl { get; }
    
    string Title { get; }

    string Message { get; }
    
    void SetParam(string key, object value);
}

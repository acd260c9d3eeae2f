namespace RenvaRex.Core.Utilities.Posts
{
    /// <summary>
    /// Options for the post context menu.
    /// </summary>
    public class PostMenuSettings
    {
    }
}

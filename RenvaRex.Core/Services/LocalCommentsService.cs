namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Comments written on this device that the feed shows before the server has them. The feed
    /// bundle carries it; it keeps nothing yet that anything reads.
    /// </summary>
    public class LocalCommentsService : ILocalCommentsService
    {
    }
}

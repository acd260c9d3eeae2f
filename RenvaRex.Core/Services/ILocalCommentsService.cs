namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Comments written on this device that the feed shows before the server has them.
    /// </summary>
    public interface ILocalCommentsService
    {
    }
}

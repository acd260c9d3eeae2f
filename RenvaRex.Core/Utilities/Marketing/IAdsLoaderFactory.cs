/*
 * Creates an IAdsLoader from AdLoaderSettings and takes loaders back through Return.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdsLoaderFactory
    {
        IAdsLoader Create(AdLoaderSettings adLoaderSettings);
        void Return(IAdsLoader adsLoader);
    }
}

/*
 * Contract with one Initialize method for a set-region session listener.
 */
namespace RenvaRex.Core.Utilities.Announcements
{
    public interface ISetRegionSessionListener
    {
        void Initialize();
    }
}

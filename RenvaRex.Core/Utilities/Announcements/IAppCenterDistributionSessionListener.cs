/*
 * Contract with one Initialize method for an App Center distribution session listener.
 */
namespace RenvaRex.Core.Utilities.Announcements
{
    public interface IAppCenterDistributionSessionListener
    {
        void Initialize();
    }
}

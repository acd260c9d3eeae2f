/*
 * Base contract for an external app: its ExternalAppIds identifier and a name.
 */
namespace RenvaRex.Core.Utilities.ExternalApps
{
    public interface IExternalApp
    {
        ExternalAppIds Id { get; }
        string Name { get; }
    }
}

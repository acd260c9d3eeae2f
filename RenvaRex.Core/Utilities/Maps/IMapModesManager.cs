/*
 * Manages map mode settings asynchronously. It loads MapModesSettings and tracks or saves changes
 * to the active mode. It also saves a mode over itself or as a new named one, and activates,
 * reorders, deletes and resets modes. Each save, move, activate, delete and reset call returns the
 * resulting MapModesSettings. Every asynchronous call takes a CancellationToken, and Clear is the
 * only synchronous method.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Maps
{
    public interface IMapModesManager
    {
        MapModesSettings DefaultMapModesSettings { get; }

        Task<MapModesSettings> GetMapModesSettings(CancellationToken cancellationToken);

        /// <summary>
        /// Takes an areUserChanges flag. Unlike the save calls, it returns no settings.
        /// </summary>
        Task TrackActiveMapModeChanges(MapModesSettings mapModesSettings, bool areUserChanges, CancellationToken cancellationToken);

        Task<MapModesSettings> SaveActiveMapModeChanges(MapModesSettings mapModesSettings, CancellationToken cancellationToken);

        Task<MapModesSettings> SaveMapModeChanges(MapMode mapMode, CancellationToken cancellationToken);

        Task<MapModesSettings> SaveMapModeChangesAsNew(MapMode mapMode,
                                                       string name,
                                                       string description,
                                                       bool activate,
                                                       CancellationToken cancellationToken);

        Task<MapModesSettings> SetActiveMapMode(string id, CancellationToken cancellationToken);

        Task<MapModesSettings> MoveToTop(string id, CancellationToken cancellationToken);

        Task<MapModesSettings> MoveUp(string id, CancellationToken cancellationToken);

        Task<MapModesSettings> MoveDown(string id, CancellationToken cancellationToken);

        Task<MapModesSettings> DeleteMapMode(string id, CancellationToken cancellationToken);

        /// <summary>
        /// Addresses modes by fromPos and toPos positions, unlike the id-based MoveToTop, MoveUp,
        /// MoveDown and DeleteMapMode.
        /// </summary>
        Task<MapModesSettings> MoveItem(int fromPos, int toPos, CancellationToken cancellationToken);

        Task<MapModesSettings> ChangeToFreeMapModeIfNotVip(CancellationToken cancellationToken);

        /// <summary>
        /// Returns only a bool, not settings.
        /// </summary>
        Task<bool> IsMapModeChanged(MapMode mapMode, CancellationToken cancellationToken);

        Task<MapModesSettings> ResetActiveMapMode(CancellationToken cancellationToken);

        void Clear();
    }
}

/*
 * Monitors video feed cells. Check, Dissapeared and ChangeActiveCell pass it cell updates. It
 * raises MediaBecameActive and MediaBecameInactive, reports IsPaused and can play the current
 * cell.
 */
using System;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IVideoPostCellMonitor
    {
        bool IsPaused { get; }
        event Action<IVideoPostFeedCell> MediaBecameActive;
        event Action<IVideoPostFeedCell> MediaBecameInactive;
        void Check(IVideoPostFeedCell cell);
        void Dissapeared(IVideoPostFeedCell cell);
        void ChangeActiveCell(IVideoPostFeedCell cell);
        void PlayCurrentCell();
    }
}

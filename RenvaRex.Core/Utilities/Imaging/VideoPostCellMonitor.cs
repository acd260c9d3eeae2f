/*
 * Picks at most one feed cell whose video is active, based on how much of each cell's media is
 * visible, and starts or stops playback through the shared playback service. Check keeps a cell's
 * visible flag in step with its visible percentage. It activates a cell that reaches half
 * visibility when no other cell is active. It deactivates the active cell once that cell falls
 * below the current threshold. While the monitor is paused, Check does nothing.
 */
using System;
using RenvaRex.Core.Services.Imaging;

namespace RenvaRex.Core.Utilities.Imaging;

public class VideoPostCellMonitor : IVideoPostCellMonitor
{
    private IVideoPostFeedCell? _activePostView;
    private bool _isPaused;
    /// <summary>
    /// Deactivation threshold, normally 0.5; raised to 1 when another cell tries to activate while
    /// the active one is fully visible. Example: the active cell is at 1.0 and another reaches 0.6,
    /// so the threshold becomes 1; the active cell is deactivated as soon as it drops to 0.95, and
    /// the other cell activates on its next check.
    /// </summary>
    private double _deactivationPercentage = 0.5;

    public bool IsPaused => _isPaused;

    public event Action<IVideoPostFeedCell>? MediaBecameActive;
	public event Action<IVideoPostFeedCell>? MediaBecameInactive;

    public void Check(IVideoPostFeedCell cell)
    {
        if (_isPaused)
            return;

        if (cell.MediaVisiblePercentage > 0 && !cell.IsMediaVisible)
            cell.IsMediaVisible = true;
        else if (cell.MediaVisiblePercentage == 0 && cell.IsMediaVisible)
            cell.IsMediaVisible = false;
			
        if (cell.MediaVisiblePercentage >= 0.5 && !cell.IsMediaActive)
        {
            TryActivate(cell);
        }
        else if (cell.MediaVisiblePercentage < _deactivationPercentage && cell.IsMediaActive)
        {
            Deactivate(cell, true);
        }
        
    }

    public void Dissapeared(IVideoPostFeedCell cell)
    {
        _deactivationPercentage = 0.5;
        // Does not stop the video, unlike a deactivation driven by visibility in Check.
        Deactivate(cell, false);
    }
    
    public void Deactivate(IVideoPostFeedCell cell, bool stopVideo)
    {
        if (_activePostView == cell)
        {
	        _deactivationPercentage = 0.5;
	        _activePostView.IsMediaActive = false;
	        if (stopVideo)
		        VideoPlaybackService.Instance.StopCurrentVideo();
	        _activePostView = null;
	        MediaBecameInactive?.Invoke(cell);
        }
    }
    
    bool TryActivate(IVideoPostFeedCell cell)
    {
        if (_activePostView == null)
        {
	        
            cell.IsMediaActive = true;
            _activePostView = cell;
            PlayCurrentCell();
            MediaBecameActive?.Invoke(cell);
            return true;
        }

        _deactivationPercentage = _activePostView.MediaVisiblePercentage == 1 ? 1 : 0.5;
        return false;
    }

    public void ChangeActiveCell(IVideoPostFeedCell cell)
    {
        if (_activePostView == cell)
            return;

        var previous = _activePostView;
        if (previous != null)
        {
	        _deactivationPercentage = 0.5;
            previous.IsMediaActive = false;
            _activePostView = null;
            MediaBecameInactive?.Invoke(previous);
        }

        if (cell != null)
        {
            cell.IsMediaActive = true;
            _activePostView = cell;
            MediaBecameActive?.Invoke(cell);
        }
    }

    public void PlayCurrentCell()
    {
        if (_activePostView == null || _activePostView.IsCovered)
            VideoPlaybackService.Instance.StopCurrentVideo();
        else
	        _activePostView.PlayVideoIfAny();
    }

    public void Pause() => _isPaused = true;
    public void Resume() => _isPaused = false;
}

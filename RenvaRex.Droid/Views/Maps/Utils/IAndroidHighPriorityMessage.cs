using Android.Views;

namespace RenvaRex.Droid.Views.Maps.Utils;

/// <summary>
/// Interface for Android high-priority message views.
/// Extends the platform-agnostic interface with Android-specific view containers.
/// </summary>
public interface IAndroidHighPriorityMessage : RenvaRex.Core.ViewModels.Maps.Utils.IHighPriorityMessage
{
    /// <summary>
    /// The full-screen overlay container view added to the window
    /// </summary>
    View RootView { get; set; }
    
    /// <summary>
    /// The content container view that gets animated
    /// </summary>
    View AnchorView { get; set; }
}

using System;

namespace RenvaRex.Droid.CustomViews.HorizontalList
{
    /// <summary>
    /// Event data of ScreenChangedEventHandler.
    /// </summary>
    public class ScreenChangedEventArgs : EventArgs
    {
    }
}

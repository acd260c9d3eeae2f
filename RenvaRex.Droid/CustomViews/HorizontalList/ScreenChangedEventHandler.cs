/*
 * A delegate for screen-changed events that takes a sender and ScreenChangedEventArgs.
 */
namespace RenvaRex.Droid.CustomViews.HorizontalList
{
    public delegate void ScreenChangedEventHandler(object sender, ScreenChangedEventArgs e);
}

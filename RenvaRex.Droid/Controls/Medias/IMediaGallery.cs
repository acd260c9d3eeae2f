/*
 * Callbacks a gallery host receives about media items by index: clicks, becoming visible and
 * aspect lookup, plus a request to refresh controls.
 */
using RenvaRex.Droid.Views.FullScreenImageGallery.Fragments;

namespace RenvaRex.Droid.Controls.Medias
{
    public interface IMediaGallery
    {
        void OnMediaClick(int index);

        void OnMediaBecameVisible(int index);

        FullScreenImageGalleryFragment.Aspect GetAspectForIndex(int index);

        void OnUpdateControls();
    }
}

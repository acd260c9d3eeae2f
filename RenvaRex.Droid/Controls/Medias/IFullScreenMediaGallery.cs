/*
 * Extends the media gallery contract with fling and zoom callbacks, each of which receives the
 * current zoom state.
 */
using RenvaRex.Droid.Views.FullScreenImageGallery.Fragments;

namespace RenvaRex.Droid.Controls.Medias
{
    public interface IFullScreenMediaGallery : IMediaGallery
    {
        void MediaFlingPerformed(bool isZoomed);

        void MediaZoomChanged(bool isZoomed);
    }
}

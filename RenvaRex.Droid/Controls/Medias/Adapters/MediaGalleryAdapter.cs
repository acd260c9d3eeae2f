/*
 * Feeds a fragment pager with one full-screen image page per Media item, plus an optional final
 * page that hosts the LastStep view. Created fragments are cached in FragmentList by position.
 * InstantiateItem fills a slot and subscribes the parent gallery to the fragment's events, and
 * DestroyItem clears the slot and unsubscribes. Assigning a new Media list reallocates the cache
 * and notifies the pager.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.Fragment.App;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Views.FullScreenImageGallery.Fragments;
using Java.Lang;

namespace RenvaRex.Droid.Controls.Medias.Adapters
{
    public class MediaGalleryAdapter : FragmentStatePagerAdapter
    {
        private IMediaGallery _parent;

        private IList<Media> _media;
        private bool _zoomAndZOrderEnabled;

        public Fragment[] FragmentList { get; set; }
        public View LastStep { get; set; }

        public MediaGalleryAdapter(IMediaGallery parent, bool zoomAndZOrderEnabled, FragmentManager fm) : base(fm)
        {
            _parent = parent;
            _zoomAndZOrderEnabled = zoomAndZOrderEnabled;
        }

        public IList<Media> Media
        {
            get => _media;
            set
            {
                // A null or same-reference list is ignored, so the cache is neither reset nor the
                // pager notified; changes made inside the current list are not detected here.
                if (value != null && value != _media)
                {
                    _media = value;
                    // One slot is always reserved for the closing page, so LastStep may be set
                    // before or after the media list.
                    FragmentList = new Fragment[_media.Count + 1];
                    NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// With 3 media items this gives 4 when LastStep is set and 3 when it is not; with Media
        /// null it gives 0 even if LastStep is set.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_media == null)
                    return 0;
                else if (LastStep != null)
                    return (Media?.Count ?? 0) + 1;
                else
                    return Media?.Count ?? 0;
            }
        }

        /// <summary>
        /// Newly built fragments are not stored here; InstantiateItem puts them into FragmentList.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            var fragment = FragmentList[position];

            if (fragment == null)
            {
                // With 3 items and LastStep set, Count is 4, so positions 0 to 2 become image
                // pages and position 3 becomes the custom page; without LastStep every position is
                // an image page.
                if (position < Count - 1 || (position == Count - 1 && LastStep == null))
                {
                    var aspect = _parent.GetAspectForIndex(position);
                    fragment = new FullScreenImageGalleryFragment(_media[position], position, aspect);
                }
                else
                {
                    // An Android view can have only one parent, so LastStep is taken out of any
                    // previous container before the new fragment hosts it.
                    LastStep.RemoveFromParent();
                    fragment = new FullScreenCustomViewGalleryFragment(LastStep);
                }
            }

            return fragment;
        }

        public override int GetItemPosition(Java.Lang.Object @object)
        {
            // Returning PositionNone marks every page stale, so after NotifyDataSetChanged all
            // pages are destroyed and rebuilt against the current Media list.
            return PositionNone;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            base.DestroyItem(container, position, @object);

            // FragmentList may have been replaced by a shorter array when Media changed, while the
            // pager still destroys positions from the older, longer list.
            if (position < FragmentList.Length)
                FragmentList[position] = null;

            if (@object is FullScreenImageGalleryFragment fragment)
            {
                RemoveEvents(fragment);
            }
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = base.InstantiateItem(container, position);

            if (fragment is FullScreenImageGalleryFragment fullScreenImageGalleryFragment)
            {
                fullScreenImageGalleryFragment.ZoomAndZOrderEnabled = _zoomAndZOrderEnabled;
                // Events are attached only when this fragment is not already cached in the slot,
                // so an already-wired fragment is not subscribed twice.
                if (FragmentList[position] != fragment)
                    AddEvents(fullScreenImageGalleryFragment);
            }

            if (FragmentList[position] != fragment)
            {
                FragmentList[position] = fragment as Fragment;
            }

            return fragment;
        }

        private void RemoveEvents(FullScreenImageGalleryFragment fragment)
        {
            if (fragment == null)
                return;

            fragment.MediaClick -= _parent.OnMediaClick;
            fragment.BecameVisible -= _parent.OnMediaBecameVisible;
            fragment.UpdateControls -= _parent.OnUpdateControls;

            // Zoom and fling handlers exist only on parents that are full-screen galleries; other
            // parents get just the three basic events.
            if (_parent is IFullScreenMediaGallery fullScreenMediaGallery)
            {
                fragment.ZoomChanged -= fullScreenMediaGallery.MediaZoomChanged;
                fragment.FlingPerformed -= fullScreenMediaGallery.MediaFlingPerformed;
            }
        }

        private void AddEvents(FullScreenImageGalleryFragment fragment)
        {
            // Removing first means each handler is attached at most once, even if AddEvents runs
            // again on the same fragment.
            RemoveEvents(fragment);
            fragment.MediaClick += _parent.OnMediaClick;
            fragment.BecameVisible += _parent.OnMediaBecameVisible;
            fragment.UpdateControls += _parent.OnUpdateControls;

            if (_parent is IFullScreenMediaGallery fullScreenMediaGallery)
            {
                fragment.ZoomChanged += fullScreenMediaGallery.MediaZoomChanged;
                fragment.FlingPerformed += fullScreenMediaGallery.MediaFlingPerformed;
            }
        }
    }
}

using Android.Views;
using AndroidX.Fragment.App;

namespace RenvaRex.Droid.Views.FullScreenImageGallery.Fragments
{
    /// <summary>
    /// A gallery page that shows a given view, such as the closing step after the media.
    /// </summary>
    public class FullScreenCustomViewGalleryFragment : Fragment
    {
        private readonly View _view;

        public FullScreenCustomViewGalleryFragment()
        {
        }

        public FullScreenCustomViewGalleryFragment(View view)
        {
            _view = view;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return _view;
        }
    }
}

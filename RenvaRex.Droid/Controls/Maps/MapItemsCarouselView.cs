/*
 * Horizontal, page-snapping carousel of map items on an MvvmCross RecyclerView. Initialize wires a
 * PagerSnapHelper, a scroll listener that reports the settled item, and an adapter that holds the
 * forwarded commands and the ShowCommands attribute. Position flows both ways: setting
 * CarouselPosition scrolls and primes the listener, while a user swipe that settles raises
 * CarouselPositionChanged. Touches in a top strip of the current item go to the parent instead of
 * the list.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.Maps
{
    public class MapItemsCarouselView : MvxRecyclerView
    {
        private MapItemsCarouselAdapter _mapItemCarouselAdapter;
        /// <summary>
        /// Index last scrolled or snapped to; starts at 0 to match the listener's initial
        /// SnapPosition.
        /// </summary>
        private int _carouselPosition = 0;
        private IMvxAndroidBindingContext _bindingContext;
        private MapItemsCarouselViewScrollListener _faMapViewScrollListener;
        private bool _showCommands = true;
        
        public int CarouselPosition
        {
            get
            {
                return _carouselPosition;
            }
            set
            {
                // Assigning the current value does nothing, and a scroll made here never raises
                // CarouselPositionChanged.
                if (_carouselPosition != value)
                {
                    if (GetLayoutManager() is LinearLayoutManager layoutManager)
                    {
                        layoutManager.ScrollToPositionWithOffset(value, 30.Dp2Pixel());
                    }
                    else
                    {
                        ScrollToPosition(value);
                    }
                    _carouselPosition = value;
                    // Priming the listener keeps it from reporting this programmatic position back
                    // through SnapPositionChanged when the scroll settles there.
                    _faMapViewScrollListener.SnapPosition = value;
                }
            }
        }
        
        /// <summary>
        /// The command properties forward to the adapter, which exists only after Initialize; the
        /// JNI constructor skips Initialize, so the adapter and listener stay null on that path.
        /// </summary>
        public ICommand CarouselItemSelectedCommand
        {
            get
            {
                return _mapItemCarouselAdapter.CarouselItemSelectedCommand;
            }
            set
            {
                _mapItemCarouselAdapter.CarouselItemSelectedCommand = value;
            }
        }
        
        public ICommand ShowDirectionsOptionsCommand
        {
            get
            {
                return _mapItemCarouselAdapter.ShowDirectionsOptionsCommand;
            }
            set
            {
                _mapItemCarouselAdapter.ShowDirectionsOptionsCommand = value;
            }
        }
        
        public ICommand ShowForecastCommand
        {
            get
            {
                return _mapItemCarouselAdapter.ShowForecastCommand;
            }
            set
            {
                _mapItemCarouselAdapter.ShowForecastCommand = value;
            }
        }
        
        public ICommand SetFavoriteCommand
        {
            get
            {
                return _mapItemCarouselAdapter.SetFavoriteCommand;
            }
            set
            {
                _mapItemCarouselAdapter.SetFavoriteCommand = value;
            }
        }

        public event Action<MapItemsCarouselView, int /* carousel position */> CarouselPositionChanged;

        public MapItemsCarouselView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public MapItemsCarouselView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        public MapItemsCarouselView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle, adapter)
        {
            Initialize(attrs);
        }

        protected MapItemsCarouselView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Zeroes only the listener's remembered position; it neither scrolls nor changes
        /// CarouselPosition.
        /// </summary>
        public void Reset()
        {
            _faMapViewScrollListener.Reset();
        }

        /// <summary>
        /// Context must be an Activity and an IMvxLayoutInflaterHolder, since both casts depend on
        /// it. The snap helper is attached before the listener is built because the listener uses
        /// it to find the centered view.
        /// </summary>
        private void Initialize(IAttributeSet attrs)
        {
            if (attrs != null)
            {
                TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.MapItemsCarouselView);
                // Styleable index 0 feeds the adapter's ShowCommands; when it is absent, commands
                // stay shown.
                if (typedArray.HasValue(0))
                {
                    _showCommands = typedArray.GetBoolean(0, true);
                }
            }

            DisplayMetrics displayMetrics = new DisplayMetrics();
            (Context as Activity).WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            PagerSnapHelper pagerSnapHelper = new PagerSnapHelper();
            pagerSnapHelper.AttachToRecyclerView(this);
            _faMapViewScrollListener = new MapItemsCarouselViewScrollListener(pagerSnapHelper);
            _faMapViewScrollListener.SnapPositionChanged += FaMapViewScrollListener_SnapPositionChanged;
            _bindingContext = new MvxAndroidBindingContext(Context, (MvvmCross.Platforms.Android.Binding.Views.IMvxLayoutInflaterHolder)Context);
            
            _mapItemCarouselAdapter = new MapItemsCarouselAdapter(displayMetrics, _bindingContext)
            {
                ShowCommands = _showCommands
            };
            Adapter = _mapItemCarouselAdapter;
            SetLayoutManager(new LinearLayoutManager(Application.AppContext, LinearLayoutManager.Horizontal, false));
            
            AddOnScrollListener(_faMapViewScrollListener);
        }

        /// <summary>
        /// Writes the field directly so the setter's scroll does not run again for a position the
        /// user already reached.
        /// </summary>
        private void FaMapViewScrollListener_SnapPositionChanged(int position)
        {
            _carouselPosition = position;
            CarouselPositionChanged?.Invoke(this, _carouselPosition);
        }
        
        /// <summary>
        /// Claiming the event here cancels it for the item views. OnTouchEvent then declines it, so
        /// the gesture passes up to the parent.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (RedirectMotionEventToParent(ev))
            {
                return true;
            }
        
            return base.OnInterceptTouchEvent(ev);
        }
        
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (RedirectMotionEventToParent(e))
            {
                return false;
            }
        
            return base.OnTouchEvent(e);
        }
        
        /// <summary>
        /// Returns true for a touch within 85 of the top and at least leftPadding from the left,
        /// both measured after Pixel2Dp. leftPadding is 112 when the current item is a CarouselItem
        /// with a Photo, otherwise 0. With a photo, a touch at (50, 40) stays with the list, while
        /// one at (200, 40) is redirected.
        /// </summary>
        private bool RedirectMotionEventToParent(MotionEvent e)
        {
            int leftPadding = ItemsSource != null && CarouselPosition < ItemsSource.Count() && CarouselPosition >= 0 &&
                              (ItemsSource.ElementAt(CarouselPosition) as CarouselItem)?.Photo != null ? 112 : 0;
            return Convert.ToInt32(e.GetY()).Pixel2Dp(Resources) <= 85 &&
                   Convert.ToInt32(e.GetX()).Pixel2Dp(Resources) >= leftPadding;
        }
    }
}

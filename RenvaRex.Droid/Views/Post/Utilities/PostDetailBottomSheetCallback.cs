/*
 * Forwards each state change of a Material bottom sheet to the action given at construction and
 * ignores slide progress, so callers see only settled or changing states.
 */
using Android.Views;
using Google.Android.Material.BottomSheet;
using System;

namespace RenvaRex.Droid.Views.Post.Utilities
{
    public class PostDetailBottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
    {
        private Action<int> _onStateChanged;

        public PostDetailBottomSheetCallback(Action<int> onStateChanged)
        {
            _onStateChanged = onStateChanged;
        }

        public override void OnSlide(View bottomSheet, float slideOffset)
        {
           
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            // With a null action, state changes are dropped.
            _onStateChanged?.Invoke(newState);
        }
    }
}

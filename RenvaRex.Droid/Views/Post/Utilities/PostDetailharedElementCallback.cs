/*
 * Replaces the shared element mapping of a transition with a single chosen view, keyed by its
 * transition name; the override is cleared after use, so it affects one mapping pass only.
 */
using System.Collections.Generic;
using Android.Graphics;
using AndroidX.Core.App;
using AndroidX.Core.View;
using Android.Views;
using AndroidX.AppCompat.Graphics.Drawable;
using static Android.Views.View;
using Google.Android.Material.BottomSheet;
using AndroidX.RecyclerView.Widget;

namespace RenvaRex.Droid.Views.Post.Utilities
{
    public class PostDetailharedElementCallback : SharedElementCallback
    {
        public View SharedViewOverride { get; set; }
        
        public override void OnMapSharedElements(IList<string> names, IDictionary<string, View> sharedElements)
        {
            if (SharedViewOverride != null)
            {
                var transitionViewName = ViewCompat.GetTransitionName(SharedViewOverride);

                // Clearing both collections first keeps earlier mapped names from transitioning
                // alongside the override.
                names.Clear();
                names.Add(transitionViewName);
                sharedElements.Clear();
                sharedElements.Add(transitionViewName, SharedViewOverride);

                SharedViewOverride = null;
            }

            base.OnMapSharedElements(names, sharedElements);
        }
    }
}

/*
 * Exposes a list of Android views, named for use in shared-element transitions.
 */
using System.Collections.Generic;
using Android.Transitions;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public interface ISharedElementsTransition
    {
        IList<Android.Views.View> Views { get; }

    }
}

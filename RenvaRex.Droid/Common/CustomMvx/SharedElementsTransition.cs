/*
 * Holds a list of views for a shared-element transition, which callers fill through Views.
 */
using System.Collections.Generic;
using Android.Views;
using RenvaRex.Core.CustomMvx;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class SharedElementsTransition : ISharedElementsTransition
    {
        public IList<View> Views { get; private set; } = new List<View>();

        public SharedElementsTransition()
        {

        }
    }
}

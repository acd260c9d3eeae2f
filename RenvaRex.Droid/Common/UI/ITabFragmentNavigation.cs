using System;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace RenvaRex.Droid.Common.UI
{
    public interface ITabFragmentNavigation
    {
        /// <summary>
        /// Type of ViewModel for the root of this tab
        /// </summary>
        Type ViewModelType { get; }

        /// <summary>
        /// Gives other code tab navigation without knowing the container's generic types.
        /// </summary>
        void ShowRoot();

        /// <summary>
        /// Null while the tab's container fragment is not added.
        /// </summary>
        MvxFragment Top { get; }

        FragmentManager CurrentFragmentManager { get; }

        int ViewId { get; }


        /// <summary>
        /// Raises view model appearing or disappearing calls on Top and its added children.
        /// </summary>
        void SimulateAppearance(bool visible);
    }
}

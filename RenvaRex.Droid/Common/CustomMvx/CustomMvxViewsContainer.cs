/*
 * Extends the MvvmCross Android views container in two ways: an activity can receive a view model
 * already stored in _viewModels instead of a newly built one, and navigation requests can set
 * Android activity flags on the launch intent. Load reads the serialized request from the intent
 * extras and, if its view model type has a stored entry, returns that instance once and removes
 * it. GetIntentFor checks both ParameterValues and PresentationValues for a "VM_PRESENT_ACTION"
 * key.
 */
using Android.Content;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using static Android.Content.ActivityFlags;

namespace RenvaRex.Droid.Common.CustomMvx
{
	public class CustomMvxViewsContainer : MvxAndroidViewsContainer
	{
        /// <summary>
        /// Key under which the serialized navigation request is read from the intent extras.
        /// </summary>
        private const string ExtrasKey = "MvxLaunchData";

        /// <summary>
        /// Keyed by view model type, so at most one instance can be stored per type, and Load
        /// consumes the entry.
        /// </summary>
        public Dictionary<Type, IMvxViewModel> _viewModels = new Dictionary<Type, IMvxViewModel>();
        
        object thisLock = new object();


        public CustomMvxViewsContainer(Context appContext) : base(appContext)
        {
        }

        public override IMvxViewModel Load(Intent intent, IMvxBundle savedState, Type viewModelTypeHint)
        {
            // If there are no extras or no entry under the key, loading goes straight to the base
            // loader.
            var extrasString = intent.Extras?.GetString(ExtrasKey);
            if(extrasString != null)
			{
                var request = Mvx.IoCProvider.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(extrasString);
                // Removing the entry means a later load of the same type falls through to
                // base.Load.
                if (_viewModels.ContainsKey(request.ViewModelType))
                {
                    var viewModel = _viewModels[request.ViewModelType];
                    _viewModels.Remove(request.ViewModelType);
                    return viewModel;
                }
            }
            return base.Load(intent, savedState, viewModelTypeHint);
        }

        public override Intent GetIntentFor(MvxViewModelRequest request)
        {
            var intent = base.GetIntentFor(request);
            
            // A null dictionary counts as no action, and an unknown action value leaves the base
            // intent's flags unchanged.
            if (request.ParameterValues?.ContainsKey("VM_PRESENT_ACTION") ?? false)
            {
                switch (request.ParameterValues["VM_PRESENT_ACTION"])
                {
                    case "VM_PRESENT_ACTION_DONT_PUSH":
                        intent.AddFlags(ClearTop);
                        break;
                    case "VM_PRESENT_ACTION_NEW_TOP":
                        // NEW_TOP clears the existing task, so the activity starts on a fresh back
                        // stack.
                        intent.AddFlags(NewTask | ClearTop | ClearTask);
                        break;
                }
            }
            // Both dictionaries are checked, so if each names an action, the flags from both are
            // added.
            if (request.PresentationValues?.ContainsKey("VM_PRESENT_ACTION") ?? false)
            {
                switch (request.PresentationValues["VM_PRESENT_ACTION"])
                {
                    case "VM_PRESENT_ACTION_DONT_PUSH":
                        intent.AddFlags(ClearTop);
                        break;
                    case "VM_PRESENT_ACTION_NEW_TOP":
                        intent.AddFlags(NewTask | ClearTop | ClearTask);
                        break;
                }
            }
            return intent;
        }
    }
}

/*
 * Shows the full review list for one review-enabled entity by handing the entity's Copy() result
 * to the reviews list component. Prepare stores the parameters, turns screen tracking on from the
 * supplied view name and registers a callback on AliveToken that destroys the list component.
 * Initialize then starts the component in full-list mode. The parameters are saved and restored as
 * JSON with type names included, and restoring replays Prepare.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Reviews;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using RenvaRex.Core.ViewModels.Reviews.Components;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Reviews
{
    public class EntityReviewsViewModel
        : BaseViewModel
        , IMvxViewModel<EntityReviewsViewModel.Parameters>
    {
        private const string BundleKey = "EntityReviewsViewModelBundleKey";

        private EntityReviewsViewModel.Parameters _parameters;
        /// <summary>
        /// Handle returned when the destroy callback is registered on AliveToken in Prepare.
        /// </summary>
        private CancellationTokenRegistration _aliveTokenRegistration;
        private EntityType _entityType;

        public IReviewsListViewModelComponent ReviewsListViewModelComponent { get; set; }
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        public EntityReviewsViewModel(
            ICoreServices coreServices,
            IReviewsListViewModelComponent reviewsListViewModelComponent)
            : base(coreServices)
        {
            ReviewsListViewModelComponent = reviewsListViewModelComponent;
        }

        public void Prepare(EntityReviewsViewModel.Parameters parameter)
        {
            _parameters = parameter;
            ViewNameForScreenTracking = _parameters.ViewNameForScreenTracking;
            // Tracking is enabled only when a view name was supplied; a null or empty name
            // disables it.
            ShouldTrackScreenView = !string.IsNullOrEmpty(ViewNameForScreenTracking);

            // When AliveToken is canceled, the list component is destroyed; the null-conditional
            // call does nothing if the component is null.
            _aliveTokenRegistration = AliveToken.Register(() =>
            {
                ReviewsListViewModelComponent?.ViewDestroy();
            });
        }

        public override Task Initialize()
        {
            ReviewsListViewModelComponent.Initialize(
                _parameters.Entity.Copy(),
                ReviewsListMode.FullList);

            return base.Initialize();
        }
        
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            
            // TypeNameHandling.Objects writes each object's type name into the JSON, so the Entity
            // property, declared as an interface, can be rebuilt as its concrete type.
            var jsonSerializerSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters, jsonSerializerSettings);
        }
        
        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                var jsonSerializerSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
                // Must use the same type-name settings as the save, otherwise the interface-typed
                // Entity cannot be deserialized.
                _parameters = CoreServices.JsonService.DeserializeObject<EntityReviewsViewModel.Parameters>(serializedParameter, jsonSerializerSettings);
                // Replaying Prepare restores screen tracking and registers the destroy callback
                // again for the restored instance.
                Prepare(_parameters);
            }
        }

        public class Parameters
        {
            public IReviewEnabledEntity Entity { get; set; }
            public string ViewNameForScreenTracking { get; set; }

            public Parameters() { } // for serialization
        }
    }
}

/*
 * Builds a screen for giving feedback on one entity's features and media, with both parts done by
 * the two injected components. The navigation payload arrives through Prepare, which stores it,
 * copies the upload flag and initializes both components with the entity id and type. The features
 * component is always put in Edit mode and seeded with the community's and the user's existing
 * feedback. Title and the components need Prepare to have run first, and ViewDestroy passes
 * teardown on to the components.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Components.CommunityFeedback;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.CommunityFeedback
{
    public class EntityFeaturesFeedbackViewModel : BaseViewModel,
        IMvxViewModel<EntityFeaturesFeedbackViewModel.Parameters>
    {
        #region Fields
        private readonly IMediaOutbox _mediaOutbox;
        #endregion

        #region Properties
        /// <summary>
        /// Reads _parameters, so it is usable only after Prepare has stored them; the entity type
        /// is singularized with casetype false before being put into the localized format string.
        /// </summary>
        public string Title => string.Format(
            Strings.TellAboutTheEntity,
            _parameters.EntityType.Singularize(casetype: false));
        /// <summary>
        /// Copied from the payload in Prepare; the setter stays public, so it can be changed
        /// afterwards.
        /// </summary>
        public bool AllowCommunityImagesUpload { get; set; }
        public IEntityFeaturesViewModelComponent EntityFeaturesViewModelComponent { get; private set; }

        public IEntityMediaEditViewModelComponent EntityMediaEditViewModelComponent { get; private set; }
        #endregion

        #region Constructor
        public EntityFeaturesFeedbackViewModel(
            ICoreServices coreServices,
            IMediaOutbox mediaOutbox,
            IEntityFeaturesViewModelComponent entityFeaturesViewModelComponent,
            IEntityMediaEditViewModelComponent entityMediaEditViewModelComponent) 
            : base(coreServices)
        {
            _mediaOutbox = mediaOutbox;
            EntityFeaturesViewModelComponent = entityFeaturesViewModelComponent;
            EntityMediaEditViewModelComponent = entityMediaEditViewModelComponent;
        }
        #endregion

        #region Override Methods
        private Parameters _parameters;
        public void Prepare(Parameters parameters)
        {
            _parameters = parameters;
            AllowCommunityImagesUpload = _parameters.AllowCommunityImagesUpload;
            
            // Passing int.MaxValue for both read and edit counts leaves no practical cap on how
            // many features are shown or editable, and forceMode keeps the component in Edit
            // whatever it would choose otherwise.
            EntityFeaturesViewModelComponent.Initialize(
                _parameters.EntityId,
                _parameters.EntityType,
                forceMode: EntityFeaturesMode.Edit,
                maxFeaturesCountRead: int.MaxValue,
                maxFeaturesCountEdit: int.MaxValue,
                entityFeaturesFeedback: _parameters.EntityFeaturesFeedback,
                userFeaturesFeedback: _parameters.UserEntityFeaturesFeedback);

            // The media component gets only the id and type, not the feedback lists.
            EntityMediaEditViewModelComponent.Initialize(_parameters.EntityId, _parameters.EntityType);
        }
        /// <summary>
        /// The base view model is torn down first, then, when the view is finishing, both
        /// components are told their view is gone.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            if (viewFinishing)
            {
                EntityFeaturesViewModelComponent.ViewDestroy();
                EntityMediaEditViewModelComponent.ViewDestroy();
            }
        }
        #endregion
    
        #region Parameters
        /// <summary>
        /// Navigation payload; both feedback sequences go to the features component as they are.
        /// </summary>
        public class Parameters
        {
            public string EntityId { get; set; }
            public EntityType EntityType { get; set; }
            public IEnumerable<EntityFeatureFeedback> EntityFeaturesFeedback { get; set; }
            public IEnumerable<UserEntityFeatureFeedback> UserEntityFeaturesFeedback { get; set; }
            public bool AllowCommunityImagesUpload { get; set; }
        }
        #endregion
    }
}

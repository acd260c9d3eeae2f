namespace RenvaRex.Core.ViewModels
{
    using System.Collections.Generic;
    using RenvaRex.Core.Services;
    using RenvaRex.Core.Utilities;
    using RenvaRex.Core.ViewModels.Components;
    using MvvmCross.ViewModels;

    /// <summary>
    /// Base of an entity's detail screen made of tabs (Pages, PageIndex, ChangeTabInteraction from
    /// BaseDetailsViewModel). Prepare keeps the parameters and titles the screen with the entity's
    /// name; the parameters are saved to the bundle and restored with it.
    /// </summary>
    public abstract class PagedEntityDetailViewModel<TParameters> : BaseDetailsViewModel, IMvxViewModel<TParameters>
        where TParameters : PagedEnityDetailsParameters
    {
        private const string ParametersBundleKey = "PagedEntityDetailViewModelParametersBundleKey";

        protected PagedEntityDetailViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IMvxHelper mvxHelper)
            : base(coreServices, messageViewModelComponent, mvxHelper)
        {
        }

        protected TParameters Parameters { get; private set; }

        protected override IList<string> BundleKeys { get; set; } = new List<string> { ParametersBundleKey };

        public virtual void Prepare(TParameters parameter)
        {
            Parameters = parameter;
            ViewName = parameter?.EntityName;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            if (Parameters != null)
            {
                bundle.Data[ParametersBundleKey] = CoreServices.JsonService.SerializeObject(Parameters);
            }
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);
            if (bundleKey == ParametersBundleKey)
            {
                Prepare(CoreServices.JsonService.DeserializeObject<TParameters>(serializedParameter));
            }
        }
    }
}

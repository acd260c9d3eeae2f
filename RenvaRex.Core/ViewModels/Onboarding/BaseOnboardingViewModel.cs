using RenvaRex.Core.Services;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Onboarding
{
	/// <summary>
	/// Base onboarding ViewModel for all onboaridng sets.
	/// </summary>
	public abstract class BaseOnboardingViewModel : BaseViewModel
	{
        #region Abstract

        /// <summary>
        /// Gets the location URI of the main image.
        /// </summary>
        public abstract string RemoteMainImage3_4 { get; }

        /// <summary>
        /// Gets the location URI of the main image.
        /// </summary>
        public abstract string RemoteMainImage9_16 { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public abstract string Title { get; }

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		public abstract string Description { get; }

		/// <summary>
		/// Gets the main action title.
		/// </summary>
		/// <value>The main action title.</value>
		public abstract string MainActionTitle { get; }

		/// <summary>
		/// Gets the secondary action title.
		/// </summary>
		/// <value>The secondary action title.</value>
		public abstract string SecondaryActionTitle { get; }

        #endregion

        /// <summary>
        /// Both aspect ratios share one bundled image name, and a subclass overriding either
        /// property replaces it.
        /// </summary>
        protected BaseOnboardingViewModel(ICoreServices coreServices) : base(coreServices)
        {
            LocalMainImage3_4 = "fre_fa_freshwater_bg";
            LocalMainImage9_16 = "fre_fa_freshwater_bg";
        }

        #region Commands

        public IMvxCommand MainActionCommand { get; protected set; }

		public IMvxCommand SecondaryActionCommand { get; protected set; }

		#endregion

		/// <summary>
		/// Gets the main image.
		/// </summary>
		public Media MainImage3_4 => !Networking.IsInternetConnected ? GetLocalMedia(LocalMainImage3_4) : GetRemoteMedia(RemoteMainImage3_4);
        /// <summary>
        /// Like MainImage3_4, connectivity is checked on each read, so the image can switch between
        /// local and remote while the screen is open.
        /// </summary>
        public Media MainImage9_16 => !Networking.IsInternetConnected ? GetLocalMedia(LocalMainImage9_16) : GetRemoteMedia(RemoteMainImage9_16);

        public virtual string LocalMainImage3_4 { get; }

        public virtual string LocalMainImage9_16 { get; }

        /// <summary>
        /// The name is appended to the onboarding path as it is, with no escaping, so it must
        /// already be URL-safe.
        /// </summary>
        protected Media GetRemoteMedia(string fileName)
		{
            return new Media
            {
                MediaUri = $"https://media.renvarex.com/onboarding/{fileName}"
            };
		}

		/// <summary>
		/// Offline images use the bare resource name as the URI, not a path.
		/// </summary>
		protected Media GetLocalMedia(string fileName)
		{
            return new Media
            {
                MediaUri = fileName
            };
        }
	}
}

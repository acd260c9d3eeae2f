/*
 * Screen that shows a list of random catches and opens a catch's detail on tap.
 * InitializeDataAsync loads the list on first creation or on refresh, but only when online.
 * RefreshAsync wraps the reload in the IsRefreshing flag. Both exposed commands share one command
 * that first sends a marketing event and then navigates to the post detail.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Services;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Home.Discovery
{
	public class DiscoveryRandomCatchesViewModel : AutoLoadViewModel
	{
		private readonly ICatchService _catchService;
		
		private readonly INetworking _networkingService;
		
		private ObservableCollection<CatchSummaryModel> _items;

		private IMvxCommand<CatchSummaryModel> _showCatchCommand;
		
		public IImpressionTrackerViewModelComponent ImpresionTrackerViewModelComponent { get; }

		public DiscoveryRandomCatchesViewModel(ICoreServices coreServices, ICatchService catchService,
			INetworking networkingService, IImpressionTrackerViewModelComponent impresionTrackerViewModelComponent) : base(coreServices)
		{
			_catchService = catchService;
			_networkingService = networkingService;
            ImpresionTrackerViewModelComponent = impresionTrackerViewModelComponent;
			// The tracker is keyed by this view model's type name.
			ImpresionTrackerViewModelComponent.Initialize(this.GetType().Name);

			// One command instance backs both CatchSelectedCommand and ShowCatchCommand.
			_showCatchCommand = new RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand<CatchSummaryModel>(ShowCatch);
			
			ViewName = "Discover";
			ViewNameForScreenTracking = "Discover - Random Catches";
			ShouldTrackScreenView = true;
		}

		/// <summary>
		/// The tap event carries the item's ResponseId as the impression id before navigating to
		/// the post detail as a Catch.
		/// </summary>
		private async Task ShowCatch(CatchSummaryModel item)
		{
			MarketingTracker.TrackEvent("engagement_tap",
				new Dictionary<string, object>
				{
					["post_id"] = item.Id,
					["post_type"] = EntityType.Catch,
					["impression_id"] = item.ResponseId,
					["user_id"] = Preferences.UserId
				});
			
			await NavigationService.Navigate<PostDetailViewModel, PostDetailViewModel.Parameters>(
				new PostDetailViewModel.Parameters
				{
					PostId = item.Id,
					PostType = EntityType.Catch,
				});
		}
		
		protected override async Task<bool> InitializeDataAsync(BaseViewModel.LaunchTypes launchType)
		{
			// Other launch types load nothing and report false.
			if (launchType == LaunchTypes.CreateView ||
				launchType == LaunchTypes.Refresh)
			{
				// When offline it shows an alert and returns false without calling the service.
				if (!_networkingService.IsInternetConnected)
				{
					await UserInteraction.ShowBootAsync(new AlertSettings
					{
						Mode = BootAlertMode.Alert,
						Message = Strings.NoNetworkMessage,
						Title = Strings.OopsExclamationMark
					});
                    
					return false;
				}
                
                // The loading overlay is skipped on refresh, where RefreshAsync's IsRefreshing
                // flag is in effect instead.
                if (launchType != LaunchTypes.Refresh)
                {
                    LoadingService.ShowLoading();
                }
				// The request uses AliveToken, so it is canceled along with the view model's
				// lifetime.
				var response = await this._catchService.GetRandomCatches(102, AliveToken);
				if (launchType != LaunchTypes.Refresh)
				{
					LoadingService.HideLoading();
				}
				// On success the whole collection is replaced, not merged.
				if (response.Status == ResponseStatus.Success)
				{
					this.Items = response.Result;
					
					return true;
				}
                // A failed or canceled response keeps the previous Items and only logs the
                // message.
                Log.Error(response.ErrorMessage);
				return false;
			}
            
			return false;
		}

		protected override async Task RefreshAsync()
		{
			// IsRefreshing stays true for the whole reload, which goes through RefreshDataAsync
			// and ends in InitializeDataAsync with the Refresh launch type.
			IsRefreshing = true;
			await this.RefreshDataAsync();
			IsRefreshing = false;
		}
		
		public ObservableCollection<CatchSummaryModel> Items
		{
			get
			{
				return _items;
			}
			set
			{
				this.SetProperty(ref _items, value);
			}
		}
		
		public IMvxCommand<CatchSummaryModel> CatchSelectedCommand
		{
			get
			{
				return this._showCatchCommand;
			}
		}
		
		public IMvxCommand<CatchSummaryModel> ShowCatchCommand
		{
			get
			{
				return this._showCatchCommand;
			}
		}
	}
}

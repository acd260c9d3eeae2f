/*
 * Paged list of the anglers who liked a post, with a follow toggle on each row. Prepare stores the
 * post id and type. Initialize then shows a placeholder and loads the first page. Later pages come
 * through RequestMoreData, which calls the same LoadDataAsync. A linked token source tied to
 * AliveToken guards each load; selecting a row cancels it before navigating to the angler's
 * profile, and the next load creates a new source. Loaded anglers build up in _anglers, so a
 * selected row can be mapped back to its model by id.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Likes
{
    public class LikesListViewModel : FAListViewModel, IMvxViewModel<LikesListViewModel.Parameters>, IFAListViewModel
    {
		private readonly ILikeService _likeService;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IFAListErrorHandlingViewModelComponent _errorHandlingComponent;
        
        /// <summary>
        /// Holds every angler loaded so far across pages; ItemSelected looks up rows here by id.
        /// </summary>
        private IList<AnglerSummaryModel> _anglers;
        
        public class Parameters
        {
            public string PostId { get; set; }

            public EntityType PostType { get; set; }
        }
		private string _postId;

		private EntityType _postType;
		
		private  IMvxCommand<FAListDataItem> _followCommand;

		private IMvxCommand<AnglerSummaryModel> _showAnglerCommand;

		public IMvxCommand<FAListDataItem> FollowCommand
		{
			get
			{
				return _followCommand;
			}
		}

		public IMvxCommand<AnglerSummaryModel> ShowAnglerCommand
		{
			get
			{
				return _showAnglerCommand;
			}
		}

		public IMessageViewModelComponent MessageViewModelComponent { get; }

        public LikesListViewModel(ICoreServices coreServices, ILikeService likeService,
            IListItemBuilder listItemBuilder, IFAListErrorHandlingViewModelComponent faListErrorHandlingComponent, IMvxHelper mvxHelper, IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IMessageViewModelComponent _messageViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _likeService = likeService;
            _listItemBuilder = listItemBuilder;
            _errorHandlingComponent = faListErrorHandlingComponent;
			this.MessageViewModelComponent = _messageViewModelComponent;
			this.MessageViewModelComponent.Initialize(this);
            
			_followCommand = new RenvaRex.Core.CustomMvx.ViewModels.FAMvxAsyncCommand<FAListDataItem>(FollowAsync);

            ViewName = Strings.Likes_ViewName;
            
            ShouldTrackScreenView = true;
        }

        /// <summary>
        /// Must run before Initialize, because LoadDataAsync sends _postId and _postType with its
        /// request.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            _postId = parameters.PostId;
            _postType = parameters.PostType;
        }

		public override async Task Initialize()
		{
			try
			{
				await base.Initialize();

	            _errorHandlingComponent.Initialize(this);

			    // The token source is tied to AliveToken, so loads stop when the view model's
			    // lifetime ends as well as on row selection.
			    _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
				
				// A single placeholder stands in for rows until the first page arrives.
				await this.Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);

				await this.LoadDataAsync();
			}
			catch (Exception ex)
			{
				// Any failure during setup or the first load is shown to the user and logged
				// rather than rethrown.
				this.MessageViewModelComponent.Show(ex);
				Log.Exception(ex);
			}
		}

		protected override async Task RefreshAsync()
		{
			try
			{
				await base.RefreshAsync();
			}
			catch (Exception ex)
			{
				this.MessageViewModelComponent.Show(ex);
				Log.Exception(ex);
			}
		}

		protected override async Task LoadDataAsync()
		{
			this.MessageViewModelComponent.ShowMessage = false;

			// ItemSelected cancels the source; a fresh linked source is created here so later page
			// loads are not born canceled.
			if (_cancellationTokenSource.IsCancellationRequested)
			{
				_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
			}

			// Pages hold 50 likes each; _paginationToken is null or empty before the first page.
			var page = await _likeService.GetPostLikes(_postId, _postType, 50, _paginationToken, _cancellationTokenSource.Token);

			var data = page.Item1;

			// The token is stored after this check, so a cancelled load leaves the cursor on the page
			// it dropped.
			if (_cancellationTokenSource.IsCancellationRequested)
			{
				return;
			}

			_paginationToken = page.Item2;
			// An empty next-page token marks the end. For example, a first page of 50 with a token
			// leaves ReachedDataEnd false, and a later page of 12 with an empty token sets it
			// true.
			ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

			if (_anglers == null)
			{
				// The first page's list itself becomes the accumulator, and later pages are
				// appended to it.
				_anglers = data;
			}
			else
			{
				_anglers.AddRange(data);
			}

			// The empty-state row appears only when nothing has been loaded in total; an empty
			// later page takes the else branch and adds no rows.
			if (_anglers == null || !_anglers.Any())
			{
				await this.Items.SwitchToAsync(new List<IFAItem>
				{
					new FAListMessageItem
					{
						Title = Strings.Common_Empty,
						Image = "icon_following_no_anglers"
					}
				}, _cancellationTokenSource.Token);
			}
			else
			{
				var dataItems = new List<IFAItem>();

				// Rows are built only for the newly fetched page, since earlier pages are already
				// in Items.
				foreach (var model in data)
				{
                    // The last argument flags the row that is the current user.
                    dataItems.Add(_listItemBuilder.BuildDataItem(model, FollowCommand, model.Id == Preferences.UserId));
				}

				// A trailing placeholder is added only while more pages remain; ReachedDataEnd
				// true leaves the list without one.
				if (!ReachedDataEnd)
				{
					dataItems.Add(new FAListPlaceholderItem());
				}

				// New rows are appended, with a predicate that matches placeholder items.
				await this.Items.AddRangeAsync(dataItems, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);
			}
		}

		/// <summary>
		/// Loads the next page through LoadDataAsync, which uses the view model's own token source
		/// rather than the token passed in.
		/// </summary>
		protected override Task RequestMoreData(CancellationToken cancellationToken)
        {
            return this.ExecuteProtected(async () => 
            {
                await this.LoadDataAsync();
            });
        }

		protected override async Task ItemSelected(IFAItem item)
		{
			try
			{
				var faDataListItem = item as FAListDataItem;
				if (faDataListItem != null && !string.IsNullOrEmpty(faDataListItem.Id))
				{
					// Cancels any in-flight page load before leaving the list, so LoadDataAsync
					// drops a page that arrives after selection.
					this._cancellationTokenSource?.Cancel();

					var model = _anglers?.FirstOrDefault(m => m.Id == faDataListItem.Id);

					// The profile gets a detail model built from the summary, with the full name
					// formatted by account level.
					var anglerDetailModel = new AnglerDetailModel
					{
						Id = model.Id,
						ProfileImage = model.ProfileImage,
						AccountLevel = model.AccountLevel,
						FullName = AttributedText.FromLevels(model.FullName, model.AccountLevel)
					};

					var parameters = new AnglerProfileViewModel.Parameters
					{
						AnglerProfile = anglerDetailModel
					};
					await this.NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameters, null);
				}
			}
			catch (Exception ex)
            {
				// Errors are handled inline in the list rather than through the message component.
				this._errorHandlingComponent.HandleExceptionInline(ex);
			}
		}

		/// <summary>
		/// Backs FollowCommand and toggles following of the row's angler as a User entity, wrapped
		/// by ExecuteProtected.
		/// </summary>
		protected Task FollowAsync(IFAItem item)
		{
			return ExecuteProtected(async () =>
			{
				var faItem = item as FAListDataItem;

				await FollowHelper.ToggleFollowAsync(faItem, RenvaRex.Core.Enums.EntityType.User);
			});
		}
    }
}

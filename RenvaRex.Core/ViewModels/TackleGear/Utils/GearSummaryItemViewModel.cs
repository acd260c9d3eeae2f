/*
 * Wraps a GearSummary as a notifying list item whose single action button is picked from flags.
 * Both the constructor and Update run BuildItem, so an existing row can be refilled without being
 * recreated. The recently-used flag takes priority and forces the Remove action. Any later
 * UpdateAction call recomputes Action from its arguments, but the recently-used check still wins
 * there. Selection, divider and enabled/executed flags are plain notifying state set by the owning
 * list.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.Commands;
using System;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils
{
    public class GearSummaryItemViewModel : BaseNotifyPropertyChanged, IFAItem, ISearchResultItem, ITackleGearItemViewModel, IId
    {
        private bool _isSelected;
        private bool _isInSelectionSection;
        private bool _dividerHidden;
        private bool _isActionExecuted;
        private bool _isActionEnabled = true;
        private bool _isRecentlyUsed;
        private GearItemAction _action;
        private GearSummary _gearSummary;

        /// <summary>
        /// Runs the same BuildItem path as Update, so a new item behaves like a refreshed one.
        /// </summary>
        public GearSummaryItemViewModel(GearSummary gearSummary, IMvxCommand<GearSummaryItemViewModel> actionCommand = null, bool isRecentlyUsed = false)
        {
            BuildItem(gearSummary, actionCommand, isRecentlyUsed);
        }

        public void Update(GearSummary gearSummary, IMvxCommand<GearSummaryItemViewModel> actionCommand = null, bool isRecentlyUsed = false)
        {
            BuildItem(gearSummary, actionCommand, isRecentlyUsed);
        }

        public GearSummary GearSummary
        {
            get => _gearSummary;
            set => SetProperty(ref _gearSummary, value);
        }

        public GearItemAction Action
        {
            get => _action;
            set
            {
                _action = value;
                RaisePropertyChanged(() => Action);
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsInSelectionSection
        {
            get => _isInSelectionSection;
            set => SetProperty(ref _isInSelectionSection, value);
        }

        public bool IsActionExecuted
        {
            get => _isActionExecuted;
            set => SetProperty(ref _isActionExecuted, value);
        }

        public bool IsActionEnabled
        {
            get => _isActionEnabled;
            set => SetProperty(ref _isActionEnabled, value);
        }

        /// <summary>
        /// Priority order is recently used, buy now, details, menu, tackle-box membership, none.
        /// With showBuyNow true and Stores null, the null-lifted comparison is false. The item then
        /// falls back to ShowDetails, or to None when buyNowFallbacksToDetails is false. A null
        /// inUserTackleBox means neither add nor remove is offered.
        /// </summary>
        public void UpdateAction(bool shouldShowDetails, bool? inUserTackleBox, bool showMenu = false, bool showBuyNow = false, bool buyNowFallbacksToDetails = true)
        {
            if (IsRecentlyUsed)
                Action = GearItemAction.Remove;
            else if (showBuyNow)
            {
                if (GearSummary.Stores?.Count > 0)
                    Action = GearItemAction.BuyNow;
                else if (buyNowFallbacksToDetails)
                    Action = GearItemAction.ShowDetails;
                else
                    Action = GearItemAction.None;
            }
            else if (shouldShowDetails)
                Action = GearItemAction.ShowDetails;
            else if (showMenu)
                Action = GearItemAction.Menu;
            else if (inUserTackleBox.HasValue)
                Action = inUserTackleBox.Value ? GearItemAction.RemoveFromTackleBox : GearItemAction.AddToTackleBox;
            else
                Action = GearItemAction.None;
        }

        public bool IsRecentlyUsed
        {
            get => _isRecentlyUsed;
            // Setting true forces Remove. Setting false clears the action only if it is Remove, so
            // an action picked by UpdateAction for a non-recent item survives.
            private set
            {
                SetProperty(ref _isRecentlyUsed, value);
                if (value)
                    Action = GearItemAction.Remove;
                else if (_action == GearItemAction.Remove)
                    Action = GearItemAction.None;
            }
        }

        public bool ShowCatchesCountIfAny { get; set; }

        /// <summary>
        /// Null unless the flag is on and the summary has a count value. Callers rely on that null
        /// meaning nothing is shown.
        /// </summary>
        public string CatchesCount => ShowCatchesCountIfAny && GearSummary?.CatchesCount.HasValue == true ? GearSummary.CatchesCount.Value.ToCatchesCount() : null;

        public IMvxCommand ActionCommand { get; private set; }

        public string Id
        {
            get => GearSummary?.Id;
            // Writes through to the wrapped summary and is silently ignored when there is none.
            set
            {
                if (GearSummary != null)
                    GearSummary.Id = value;
            }
        }

        public bool DividerHidden
        {
            get => _dividerHidden;
            set => SetProperty(ref _dividerHidden, value);
        }

        public enum GearItemAction
        {
            None,
            AddToTackleBox,
            RemoveFromTackleBox,
            ShowDetails,
            Remove,
            BuyNow,
            Menu
        }

        #region Private methods

        /// <summary>
        /// When refreshing, a new summary whose CatchesCount is exactly 0 inherits the previous
        /// count. The incoming object is mutated before it is stored. A null count is not replaced,
        /// because null == 0 is false.
        /// </summary>
        private void BuildItem(GearSummary gearSummary, IMvxCommand<GearSummaryItemViewModel> actionCommand = null, bool isRecentlyUsed = false)
        {
            if (GearSummary != null && gearSummary.CatchesCount == 0)
                gearSummary.CatchesCount = GearSummary.CatchesCount;

            GearSummary = gearSummary;

            // A null command keeps the previous ActionCommand on Update, or leaves it null on
            // first build.
            if (actionCommand != null)
                ActionCommand = new FAMvxCommand(() => actionCommand?.Execute(this));

            IsRecentlyUsed = isRecentlyUsed;
        }

        #endregion
    }
}

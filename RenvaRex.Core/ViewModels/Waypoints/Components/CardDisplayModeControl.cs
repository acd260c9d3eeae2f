/*
 * Tracks a card's display mode, starting hidden, and funnels every change from the commands and
 * public methods through one private setter, which raises change notifications for DisplayMode and
 * IsVisible and then passes the old and new modes to OnDisplayModeChanged.
 */
using System;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.ViewModels.Maps.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Waypoints.Components
{
    public class CardDisplayModeControl
        : MvxNotifyPropertyChanged
    {
        private DisplayMode _displayMode = DisplayMode.Hidden;

        public bool IsVisible => _displayMode != DisplayMode.Hidden;

        public Action<DisplayMode, DisplayMode> OnDisplayModeChanged { get; set; }

        public IMvxCommand<DisplayMode> DisplayModeChangedCommand { get; }

        public IMvxCommand CollapseCommand { get; }

        public IMvxCommand CloseCommand { get; }

        public DisplayMode DisplayMode
        {
            get => _displayMode;
            private set
            {
                // Setting the current mode again does nothing, so the callback and the IsVisible
                // notification fire only on a real change.
                if (_displayMode != value)
                {
                    // The old value must be read before SetProperty overwrites the field.
                    var oldValue = _displayMode;
                    SetProperty(ref _displayMode, value);
                    RaisePropertyChanged(nameof(IsVisible));
                    OnDisplayModeChanged?.Invoke(oldValue, value);
                }
            }
        }

        public CardDisplayModeControl()
        {
            DisplayModeChangedCommand = new FAMvxCommand<DisplayMode> ( DisplayModeChanged );
            CollapseCommand = new FAMvxCommand ( Collapse );
            CloseCommand = new FAMvxCommand ( Hide );
        }

        public void Collapse()
        {
            // Collapsing a hidden card does nothing, so this can never reveal it.
            if ( IsVisible )
                this.DisplayMode = DisplayMode.Collapsed;
        }

        public void Hide()
            => this.DisplayMode = DisplayMode.Hidden;

        public void Show( DisplayMode mode = DisplayMode.Collapsed )
        {
            // Only acts from Hidden; a visible card keeps its current mode even if another mode is
            // passed.
            if ( !IsVisible )
                this.DisplayMode = mode;
        }

        /// <summary>
        /// Unlike Show and Collapse, the command applies any mode with no visibility check.
        /// </summary>
        private void DisplayModeChanged(DisplayMode mode)
        {
            DisplayMode = mode;
        }
    }
}

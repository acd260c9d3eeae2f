/*
 * Builds its row from the style once, in the constructor. Bind then attaches an FAListDataItem,
 * and Refresh redraws the row's texts and parts from that item whenever the item or its Action
 * raises PropertyChanged. The action and menu buttons run the bound item's commands with the item
 * as parameter. The divider decoration reads AvoidItemDecoration to leave this row undivided.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Droid.Controls.FAList.Utils;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using RenvaRex.Droid.Utilities.Extensions;
using RenvaRex.Droid.Utilities.Images;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.FAList.ViewHolders
{
    /// <summary>
    /// The entity row of an FA list: image, title, subtitle and, as the item's Components ask,
    /// an action button, a menu button, an information icon or a selection mark. The style sets the
    /// row's sizes; ImageSize, ImageLeftMargin and HasAccessoryIcon can change them per row.
    /// </summary>
    public class FADefaultEntityItemViewHolder : MvxRecyclerViewHolder, IConfigurableDividedViewHolder
    {
        private readonly FAListItemViewHolderStyle _style;
        private readonly RoundImageView _imageView;
        private readonly TextView _titleView;
        private readonly TextView _subtitleView;
        private readonly Button _actionButton;
        private readonly ImageView _menuButton;
        private readonly ImageView _infoIcon;
        private readonly ImageView _selectionMark;
        private readonly ImageView _accessoryIcon;
        private readonly MediaLoader _imageLoader;
        /// <summary>
        /// The bound item. This holder is subscribed to its PropertyChanged and to its Action's
        /// until Bind replaces it.
        /// </summary>
        private FAListDataItem _item;
        private (int width, int height) _imageSize;
        /// <summary>
        /// Kept in pixels. ApplyStyle converts the style's dp value once.
        /// </summary>
        private int _imageLeftMargin;
        private bool _hasAccessoryIcon;

        /// <summary>
        /// Read by FAListDividerItemDecoration, which skips this row's divider when true.
        /// </summary>
        public bool AvoidItemDecoration { get; set; }

        /// <summary>
        /// The image's width and height in dp.
        /// </summary>
        public (int width, int height) ImageSize
        {
            get => _imageSize;
            // Applied at once. Refresh never resets it, so a value set for one row stays when the
            // holder is recycled for another.
            set
            {
                _imageSize = value;
                UpdateImageLayout();
            }
        }

        /// <summary>
        /// The image's left margin in pixels.
        /// </summary>
        public int ImageLeftMargin
        {
            get => _imageLeftMargin;
            set
            {
                _imageLeftMargin = value;
                UpdateImageLayout();
            }
        }

        public bool HasAccessoryIcon
        {
            get => _hasAccessoryIcon;
            set
            {
                _hasAccessoryIcon = value;
                _accessoryIcon.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public FADefaultEntityItemViewHolder(View itemView, IMvxAndroidBindingContext context, FAListItemViewHolderStyle style)
            : base(itemView, context)
        {
            // A null style falls back to default sizes.
            _style = style ?? new FAListItemViewHolderStyle();

            _imageView = itemView.FindViewById<RoundImageView>(Resource.Id.faListItem_image);
            _titleView = itemView.FindViewById<TextView>(Resource.Id.faListItem_title);
            _subtitleView = itemView.FindViewById<TextView>(Resource.Id.faListItem_subtitle);
            _actionButton = itemView.FindViewById<Button>(Resource.Id.faListItem_action);
            _menuButton = itemView.FindViewById<ImageView>(Resource.Id.faListItem_menu);
            _infoIcon = itemView.FindViewById<ImageView>(Resource.Id.faListItem_info);
            _selectionMark = itemView.FindViewById<ImageView>(Resource.Id.faListItem_selectionMark);
            _accessoryIcon = itemView.FindViewById<ImageView>(Resource.Id.faListItem_accessory);

            // The placeholder resource is passed to the loader only when the style defines one.
            var imageLoaderBuilder = new MediaLoader.Builder().SetImageView(_imageView);
            if (_style.NoImagePlaceholderResId.HasValue)
            {
                imageLoaderBuilder.SetNoImagePlaceholder(_style.NoImagePlaceholderResId.Value);
            }
            _imageLoader = imageLoaderBuilder.Create();

            // The handlers are wired once per holder and read _item at click time, so they always
            // act on the currently bound item.
            _actionButton.Click += ActionButton_Click;
            _menuButton.Click += MenuButton_Click;

            ApplyStyle();
        }

        /// <summary>
        /// Shows the item and follows its changes until another item is bound.
        /// </summary>
        public void Bind(FAListDataItem item)
        {
            // Unsubscribes the previous item and its Action. Without this, an item no longer shown
            // would keep redrawing this recycled row.
            if (_item != null)
            {
                _item.PropertyChanged -= Item_PropertyChanged;
                if (_item.Action != null)
                {
                    _item.Action.PropertyChanged -= Item_PropertyChanged;
                }
            }

            _item = item;
            if (_item != null)
            {
                _item.PropertyChanged += Item_PropertyChanged;
                if (_item.Action != null)
                {
                    _item.Action.PropertyChanged += Item_PropertyChanged;
                }
            }

            // Also runs for a null item, which clears the texts and hides the optional parts.
            Refresh();
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            var item = _item;
            // Missing Components hide every part that needs a component.
            var components = item?.Components ?? Enumerable.Empty<FAListItemComponent>().ToList();

            _titleView.TextFormatted = RichTextConverter.Parse(item?.Title);
            _subtitleView.TextFormatted = RichTextConverter.Parse(item?.Subtitle);
            // The subtitle is hidden when its text is null or empty.
            _subtitleView.Visibility = string.IsNullOrEmpty(item?.Subtitle?.ToString()) ? ViewStates.Gone : ViewStates.Visible;

            // The image shows when either a PrimaryImage is set or the PrimaryImage component is
            // listed. The loader is always given FirstMedia, not PrimaryImage.
            var showImage = item?.PrimaryImage != null || components.Contains(FAListItemComponent.PrimaryImage);
            _imageView.Visibility = showImage ? ViewStates.Visible : ViewStates.Gone;
            if (showImage)
            {
                _imageLoader.Image = item?.FirstMedia;
                // The style's placeholder builder is applied after the loader is given a null
                // image.
                if (item?.FirstMedia == null && _style.NoImagePlaceholderBuilder != null)
                {
                    _imageView.SetImageDrawable(_style.NoImagePlaceholderBuilder());
                }
            }

            var action = item?.Action;
            // The button needs both an Action and the Action component to show. Enabled and
            // Selected are set even while it is hidden.
            _actionButton.Visibility = action != null && components.Contains(FAListItemComponent.Action) ? ViewStates.Visible : ViewStates.Gone;
            _actionButton.Enabled = action?.IsActionEnabled ?? false;
            _actionButton.Selected = action?.IsActionExecuted ?? false;

            // The menu needs both IsMenuVisible true and the Menu component.
            _menuButton.Visibility = item?.IsMenuVisible == true && components.Contains(FAListItemComponent.Menu) ? ViewStates.Visible : ViewStates.Gone;
            _infoIcon.Visibility = components.Contains(FAListItemComponent.InformationIcon) ? ViewStates.Visible : ViewStates.Gone;
            _selectionMark.Visibility = components.Contains(FAListItemComponent.MultiselectCheckbox) ? ViewStates.Visible : ViewStates.Gone;
            _selectionMark.Selected = item?.IsSelected ?? false;

            ItemView.Selected = item?.IsSelected ?? false;
            ItemView.Enabled = !(item?.IsDisabled ?? false);
            // A disabled row stays drawn at half opacity and stops taking input through Enabled
            // false.
            ItemView.Alpha = item?.IsDisabled == true ? 0.5f : 1f;
        }

        private void ActionButton_Click(object sender, EventArgs e)
        {
            var command = _item?.Action?.ActionCommand;
            // The bound item is passed as the command parameter, to both CanExecute and Execute.
            if (command?.CanExecute(_item) == true)
            {
                command.Execute(_item);
            }
        }

        private void MenuButton_Click(object sender, EventArgs e)
        {
            if (_item?.MenuCommand?.CanExecute(_item) == true)
            {
                _item.MenuCommand.Execute(_item);
            }
        }

        /// <summary>
        /// The style's sizes are in dp.
        /// </summary>
        private void ApplyStyle()
        {
            // The style gives sizes in dp. The existing layout parameters are reused, so only the
            // height is overwritten and the width is kept.
            var height = _style.DataItemHeight.Dp2Pixel();
            var itemLayout = ItemView.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, height);
            itemLayout.Height = height;
            ItemView.LayoutParameters = itemLayout;

            // A positive MaxLines wins over IsTitleMultiline. For example, MaxLines 2 allows two
            // title lines whatever IsTitleMultiline says.
            if (_style.MaxLines > 0)
            {
                _titleView.SetMaxLines(_style.MaxLines);
            }
            else
            {
                _titleView.SetSingleLine(!_style.IsTitleMultiline);
            }

            _subtitleView.SetSingleLine(!_style.IsSubtitleMultiline);
            _subtitleView.SetLineSpacing(_style.SubtitleLineSpacingExtra, 1f);

            // The Circle, Round and Avatar styles all give a round image.
            _imageView.IsRound = _style.ImageStyle == ImageStyle.Circle || _style.ImageStyle == ImageStyle.Round || _style.ImageStyle == ImageStyle.Avatar;
            // The fields are set directly rather than through the properties, so the image layout
            // is rebuilt only once, by the next call. Defaults are 40 by 40 dp and a 16 dp margin.
            _imageSize = (_style.ImageWidth ?? 40, _style.ImageHeight ?? 40);
            _imageLeftMargin = (_style.ImageLeftMargin ?? 16).Dp2Pixel();
            UpdateImageLayout();

            // Width, height and right margin are converted from dp. The text size is passed as
            // given.
            var actionLayout = new ViewGroup.MarginLayoutParams(_style.ActionButtonWidth.Dp2Pixel(), _style.ActionButtonHeight.Dp2Pixel());
            if (_style.ActionButtonMarginRight.HasValue)
            {
                actionLayout.RightMargin = _style.ActionButtonMarginRight.Value.Dp2Pixel();
            }
            _actionButton.LayoutParameters = actionLayout;
            if (_style.ActionButtonTextSize.HasValue)
            {
                _actionButton.TextSize = _style.ActionButtonTextSize.Value;
            }
            // An explicit background wins. Otherwise the Clear command style makes the button
            // transparent, and any other style leaves the layout's background.
            if (_style.ActionButtonBackground != null)
            {
                _actionButton.Background = _style.ActionButtonBackground;
            }
            else if (_style.CommandStyle == CommandStyle.Clear)
            {
                _actionButton.SetBackgroundColor(Color.Transparent);
            }
            if (_style.ActionButtonFontColor.HasValue)
            {
                _actionButton.SetTextColor(_style.ActionButtonFontColor.Value);
            }

            // Goes through the property so the accessory icon's visibility is applied too.
            HasAccessoryIcon = _style.HasAccessoryIcon;
        }

        private void UpdateImageLayout()
        {
            // Builds new parameters each time, so only the left margin is set on them. Width and
            // height are converted from dp, while _imageLeftMargin is already in pixels.
            var imageLayout = new ViewGroup.MarginLayoutParams(_imageSize.width.Dp2Pixel(), _imageSize.height.Dp2Pixel())
            {
                LeftMargin = _imageLeftMargin
            };
            _imageView.LayoutParameters = imageLayout;
        }
    }
}

/*
 * Binds whichever non-entity row it is given, and Refresh reads the fields that row's class
 * offers. The title, button and image that the row leaves empty are hidden. A bound message item
 * is followed through PropertyChanged so it updates in place. The button runs the command captured
 * by the last Refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Droid.Utilities.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace RenvaRex.Droid.Controls.FAList.ViewHolders
{
    /// <summary>
    /// The rows of an FA list that are not entities: a header or message title, a command or a
    /// footer with its action button, a placeholder, and an ad row, which stays empty because no
    /// ad is served.
    /// </summary>
    public class FASimpleItemViewHolder : MvxRecyclerViewHolder
    {
        private readonly TextView _titleView;
        private readonly ImageView _imageView;
        private readonly Button _actionButton;
        private IFAItem _item;
        /// <summary>
        /// Replaced on every Refresh, so a recycled holder never runs the previous row's command.
        /// </summary>
        private ICommand _actionCommand;

        public FASimpleItemViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            _titleView = itemView.FindViewById<TextView>(Resource.Id.faListSimpleItem_title);
            _imageView = itemView.FindViewById<ImageView>(Resource.Id.faListSimpleItem_image);
            _actionButton = itemView.FindViewById<Button>(Resource.Id.faListSimpleItem_action);
            _actionButton.Click += ActionButton_Click;
        }

        public void Bind(IFAItem item)
        {
            // Any notifying old item is unsubscribed, even though only message items are
            // subscribed below.
            if (_item is INotifyPropertyChanged oldItem)
            {
                oldItem.PropertyChanged -= Item_PropertyChanged;
            }

            _item = item;
            // Only message items are followed, so later changes to header, command or footer items
            // are not redrawn until the row is bound again.
            if (_item is FAListMessageItem messageItem)
            {
                messageItem.PropertyChanged += Item_PropertyChanged;
            }

            Refresh();
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            // Reset first so that the classes with no case below, such as placeholders and ads,
            // show nothing left over from a previous row.
            string title = null;
            string actionTitle = null;
            int image = 0;
            _actionCommand = null;

            switch (_item)
            {
                case FAListHeaderItem header:
                    title = header.Title;
                    break;
                case FAListMessageItem message:
                    title = message.Title;
                    // An empty image name gives 0, which means no image.
                    image = string.IsNullOrEmpty(message.Image) ? 0 : message.Image.ToDrawableId();
                    break;
                case FAListCommandItem command:
                    actionTitle = command.Title;
                    _actionCommand = command.ActionCommand;
                    break;
                case FAListFooterItem footer:
                    title = footer.Message;
                    actionTitle = footer.ActionTitle;
                    _actionCommand = footer.ActionCommand;
                    break;
            }

            _titleView.Text = title;
            _titleView.Visibility = string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
            _actionButton.Text = actionTitle;
            _actionButton.Visibility = string.IsNullOrEmpty(actionTitle) ? ViewStates.Gone : ViewStates.Visible;
            // The resource is set only for a real id, and the view is hidden otherwise.
            if (image != 0)
            {
                _imageView.SetImageResource(image);
            }
            _imageView.Visibility = image != 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void ActionButton_Click(object sender, EventArgs e)
        {
            // The command is run with a null parameter.
            if (_actionCommand?.CanExecute(null) == true)
            {
                _actionCommand.Execute(null);
            }
        }
    }
}

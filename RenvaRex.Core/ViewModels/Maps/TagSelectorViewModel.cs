/*
 * Shows a list of the tags passed in, with an optional dismissible message, and returns every tag
 * with its Selected flag once Done passes the minimum-count check. Prepare stores the parameters
 * and decides whether the message shows. Initialize then gives each tag a select command and loads
 * the tags into the observable Tags collection. TagSelected flips one tag, clearing the previous
 * selection first when multiselect is off, and refreshes each changed item. Done either alerts or
 * closes.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.ViewModels;
using System.Windows.Input;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps
{
    public class TagSelectorResult
    {
        /// <summary>
        /// Holds every tag, selected or not; callers read each tag's Selected flag.
        /// </summary>
        public List<TagListItem> Tags { get; set; } = null!;
    }

    public class TagSelectorViewModel : BaseViewModel,
        IMvxViewModel<TagSelectorViewModel.Parameters, TagSelectorResult>
    {
        private Parameters _parameters = null!;
        public FAObservableCollection<TagListItem> Tags { get; set; } = new();
        public ICommand DoneCommand { get; }
        public TaskCompletionSource<object?> CloseCompletionSource { get; set; } = null!;
        private bool _showMessage;
        private string? _messageTitle;
        private string? _messageSubtitle;

        public bool ShowMessage
        {
            get => _showMessage;
            set => SetProperty(ref _showMessage, value);
        }

        public string? MessageTitle
        {
            get => _messageTitle;
            set => SetProperty(ref _messageTitle, value);
        }

        public string? MessageSubtitle
        {
            get => _messageSubtitle;
            set => SetProperty(ref _messageSubtitle, value);
        }

        public IMvxCommand CloseMessageCommand { get; }

        public TagSelectorViewModel(ICoreServices coreServices) : base(coreServices)
        {
            DoneCommand = new MvxCommand(Done);
            CloseMessageCommand = new FAMvxCommand(CloseMessage);
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            ViewName = parameter.Title;
            MessageTitle = parameter.MessageTitle;
            MessageSubtitle = parameter.MessageSubtitle;
            // Either text being non-blank is enough to show the message.
            ShowMessage = !string.IsNullOrWhiteSpace(MessageTitle) || !string.IsNullOrWhiteSpace(MessageSubtitle);
        }

        public override async Task Initialize()
        {
            // Materialised once, so the same instances receive commands and enter the collection;
            // the caller's tag objects are changed in place.
            var allTags = _parameters.Tags.ToList();
            foreach (var tag in allTags)
            {
                // Each closure captures its own iteration's tag, so every command toggles the tag
                // it belongs to.
                tag.SelectCommand = new MvxCommand(() => TagSelected(tag));
            }

            await Tags.BatchUpdate()
                .Switch(allTags)
                .ApplyAsync(AliveToken);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }

        private Task TagSelected(TagListItem tag)
            => ExecuteProtected(async () =>
            {
                // Taps on disabled tags are ignored without feedback.
                if (!tag.Enabled)
                {
                    return;
                }

                // In single-select mode, tapping the tag that is already selected clears it here
                // and then flips it back to true, so it stays selected. Tapping another tag moves
                // the selection.
                if (!_parameters.AllowMultiselect)
                {
                    var selectedTag = Tags.FirstOrDefault(t => t.Selected);
                    if (selectedTag != null)
                    {
                        selectedTag.Selected = false;
                        await Tags.NotifyItemRefreshedAsync(selectedTag, AliveToken);
                    }
                }

                tag.Selected = !tag.Selected;
                await Tags.NotifyItemRefreshedAsync(tag, AliveToken);
            });

        private void Done()
        {
            // With MinimalCountSelected 2 and one tag selected, the alert reads "At least 2
            // elements must be selected". With 1 the suffix is empty, and with 0 the check never
            // fails.
            if (Tags.Count(t => t.Selected) < _parameters.MinimalCountSelected)
            {
                string messageSuffix = _parameters.MinimalCountSelected > 1 ? "s" : string.Empty;
                UserInteraction.LowPriorityAlert($"At least {_parameters.MinimalCountSelected} element{messageSuffix} must be selected");
            }
            else
            {
                // Close is not awaited, so Done returns before navigation finishes.
                NavigationService.Close(this, new TagSelectorResult()
                {
                    Tags = Tags.ToList() // return ALL tags
                });
            }
        }

        private void CloseMessage()
        {
            ShowMessage = false;
        }

        public class Parameters
        {
            public IEnumerable<TagListItem> Tags { get; set; } = null!;
            public string? Title { get; set; }
            public bool AllowMultiselect { get; set; }
            public string? MessageTitle { get; set; }
            public string? MessageSubtitle { get; set; }
            /// <summary>
            /// Defaults to 0, which means Done never requires a selection.
            /// </summary>
            public int MinimalCountSelected { get; set; }
        }
    }
}

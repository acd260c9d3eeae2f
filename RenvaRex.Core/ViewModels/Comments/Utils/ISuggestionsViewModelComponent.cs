/*
 * A suggestions component that raises property change notifications and the
 * OnPossibleMentionWillBeIgnored event. It exposes the search term, an optional entity type, the
 * suggestions, search tags and a searching message. Commands search, cancel, request more data,
 * and select or clear a tag. Initialize takes a context location and a cancellation token, and
 * InitialSuggestionsBuilder returns a builder for local suggestions.
 */
using System.ComponentModel;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public interface ISuggestionsViewModelComponent : INotifyPropertyChanged
{
    event EventHandler<PossingMentionEventArgs>? OnPossibleMentionWillBeIgnored;

    string SearchTerm { get; }
    EntityType? SearchEntityType { get; }
    bool ShouldDisplay { get; }
    bool ShowSearchingMessage { get; }
    string SearchingMessage { get; }

    FAObservableCollection<IListItem> Suggestions { get; }
    IReadOnlyList<ISearchTag> SearchTags { get; }

    IMvxAsyncCommand<ISearchTag> TagSelectedCommand { get; }
    IMvxAsyncCommand RequestMoreDataCommand { get; }
    IMvxCommand<string> SearchCommand { get; }
    IMvxCommand SearchCancelCommand { get; }
    IMvxCommand ClearTagCommand { get; }
    IMessageViewModelComponent MessageViewModelComponent { get; }

    ILocalSuggestionsBuilder InitialSuggestionsBuilder();

    Task Initialize(Coordinate contextLocation, CancellationToken aliveToken);
}

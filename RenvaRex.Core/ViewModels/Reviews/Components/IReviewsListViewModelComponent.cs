/*
 * Declares, with no implementation, a component that holds a bindable collection of list items
 * built from Review objects, read-only state flags, a title and commands. Callers set it up
 * through Initialize with an entity and a ReviewsListMode, and call ViewDestroy as a separate
 * teardown step.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using System.Threading.Tasks;
namespace RenvaRex.Core.ViewModels.Reviews.Components;

public interface IReviewsListViewModelComponent
{
    FAObservableCollection<IListItem> Items
    {
        get;
    }

    bool IsLoading
    {
        get;
    }

    bool ShowSeeAll
    {
        get;
    }

    bool ReachedDataEnd
    {
        get;
    }
    
    bool HasOwnReview
    {
        get;
    }
    
    bool HasReviews
    {
        get;
    }

    IMessageViewModelComponent MessageViewModelComponent
    {
        get;
    }

    IReviewEnabledEntity Entity
    {
        get; set;
    }

    string ReviewsTitle
    {
        get;
    }
    
    IMvxAsyncCommand RequestMoreDataCommand
    {
        get;
    }

    IMvxAsyncCommand<int> CreateReviewCommand
    {
        get;
    }

    IMvxCommand SeeAllReviewsCommand
    {
        get;
    }
    
    Task Initialize(IReviewEnabledEntity entity, ReviewsListMode mode);
    void ViewDestroy();
    void DontUpdateLocally();
    /// <summary>
    /// Turns one Review into an IListItem, the element type of Items, so one review can be added to
    /// the list as an entry.
    /// </summary>
    IListItem CreateItem(Review c);
}

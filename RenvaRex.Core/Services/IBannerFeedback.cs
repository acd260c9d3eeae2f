/*
 * Describes a feedback banner with a settable Title and an async click event that receives the
 * chosen FeedbackOption.
 */
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services;

public interface IBannerFeedback : IBanner
{
    string Title { get; set; }
    event Func<FeedbackOption, Task> OnActionButtonClick;
}

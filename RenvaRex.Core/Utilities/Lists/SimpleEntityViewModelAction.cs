using MvvmCross.Commands;

namespace RenvaRex.Core.Utilities.Lists;

/// <summary>
/// The button on a simple entity row: its text and what it does.
/// </summary>
public class SimpleEntityViewModelAction
{
    public string ActionNotExecutedText { get; set; }
    public IMvxAsyncCommand ActionCommand { get; set; }
}

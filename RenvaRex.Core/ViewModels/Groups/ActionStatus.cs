/*
 * The outcome of an action: not yet run, run, or disabled.
 */
namespace RenvaRex.Core.ViewModels.Groups;

public enum ActionStatus
{
	NotExecuted,
	Executed,
	Disabled,
}

namespace RenvaRex.Core.Lists.Utils;

/// <summary>
/// Marks a view model component (a bindable part that a screen's view model is built from).
/// </summary>
public interface IBaseViewModelComponent
{
}

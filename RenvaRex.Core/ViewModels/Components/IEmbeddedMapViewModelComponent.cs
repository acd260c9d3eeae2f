/*
 * Initialized with an embedded map view model and a title, it also offers an async location
 * change.
 */
namespace RenvaRex.Core.ViewModels.Components;

public interface IEmbeddedMapViewModelComponent
{
    Task InitializeAsync(  
        IEmbeddedMapViewModel viewModel,
        string title);

    Task ChangeLocationAsync();
}

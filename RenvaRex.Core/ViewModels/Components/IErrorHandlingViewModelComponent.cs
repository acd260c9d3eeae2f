/*
 * Handles exceptions for a view model of class type T, either directly or inline as a task that
 * can append.
 */
namespace RenvaRex.Core.ViewModels.Components;

public interface IErrorHandlingViewModelComponent<T> where T  : class
{
    void Initialize(T viewModel);
    void HandleException(Exception ex);
    Task HandleExceptionInline(Exception ex, bool append = false);
}

namespace RenvaRex.Core.Services;

/// <summary>
/// Opens the app's page in the platform store so the user can rate it.
/// </summary>
public interface IRateUs
{
    void GoToReviewPage();
}

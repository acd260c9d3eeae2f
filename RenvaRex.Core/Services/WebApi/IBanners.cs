/*
 * IBanner is an empty marker; its two sub-interfaces add a get-started click event and an
 * ask-for-update option event.
 */
namespace RenvaRex.Core.Services.WebApi;

public interface IBanner
{
}

public interface IBannerForecastWelcome : IBanner
{
    event EventHandler OnGetStartedClicked;
}

public interface IBannerAskForUpdate : IBanner
{
    event Action<AskForUpdateOption> OnAskForUpdateOptionSelected;
}

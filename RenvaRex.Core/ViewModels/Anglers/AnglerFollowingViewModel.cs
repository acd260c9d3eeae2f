using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Anglers;

/// <summary>
/// What an angler follows, one tab per kind (anglers, waters, species); each tab is the angler's
/// following list of that kind. LandingTab picks the tab shown first.
/// </summary>
public class AnglerFollowingViewModel : BasePagedViewModel, IMvxViewModel<AnglerFollowingViewModel.Parameters>
{
    private Parameters _parameters;

    public AnglerFollowingViewModel(ICoreServices coreServices, IMessageViewModelComponent messageViewModelComponent, IMvxHelper mvxHelper)
        : base(coreServices, messageViewModelComponent, mvxHelper)
    {
        ViewName = Strings.FindAnglers_FollowingTitle;
    }

    public void Prepare(Parameters parameter)
    {
        _parameters = parameter;
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        // The page order follows TabTypes, so the landing tab's value is its index.
        Pages = new MvxObservableCollection<Page>
        {
            CreatePage(Strings.Anglers, EntityType.User),
            CreatePage(Strings.Waters, EntityType.BodyOfWater),
            CreatePage(Strings.Species, EntityType.FishSpecies),
        };
        PageIndex = (int)(_parameters?.LandingTab ?? TabTypes.Anglers);
    }

    private Page CreatePage(string title, EntityType entityType) =>
        new Page<AnglerProfileFollowingEntitiesViewModel, AnglerProfileFollowingEntitiesViewModel.Parameters>(
            title,
            entityType.ToString(),
            AliveToken,
            new AnglerProfileFollowingEntitiesViewModel.Parameters
            {
                AnglerProfile = _parameters?.AnglerProfile,
                EntityType = entityType
            });

    public enum TabTypes
    {
        Anglers,
        Waters,
        Species
    }

    public class Parameters
    {
        public IReadonlyAnglerDetailModel AnglerProfile { get; set; }
        public TabTypes LandingTab { get; set; }
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx.ViewModels;

namespace RenvaRex.Droid.Common.CustomMvx
{
    /// <summary>
    /// The app's presenter. A screen shown with presentation values (as a sheet) opens a navigation
    /// group, and the screens shown over it belong to that group; a CloseNavigationGroupPresentationHint
    /// closes the group of the current screen, top screen first, and is refused when the current
    /// screen is in no group.
    /// </summary>
    public class CustomMvxAndroidViewPresenter : MvxAndroidViewPresenter
    {
        private readonly List<IMvxViewModel> _groupStarts = new List<IMvxViewModel>();

        public CustomMvxAndroidViewPresenter()
        {
            AddPresentationHintHandler<CloseNavigationGroupPresentationHint>(CloseNavigationGroupAsync);
        }

        public override async Task<bool> Show(MvxViewModelRequest request)
        {
            var shown = await base.Show(request);
            if (shown && request.PresentationValues?.Count > 0)
            {
                _groupStarts.RemoveAll(start => ShownViews.All(s => s.ViewModel != start));
                _groupStarts.Add(CurrentViewModel);
            }

            return shown;
        }

        private async Task<bool> CloseNavigationGroupAsync(CloseNavigationGroupPresentationHint hint)
        {
            var screens = ShownViews.Select(s => s.ViewModel).ToList();
            var start = screens.LastOrDefault(_groupStarts.Contains);
            if (start == null)
            {
                return false;
            }

            _groupStarts.Remove(start);
            foreach (var screen in screens.Skip(screens.IndexOf(start)).Reverse())
            {
                await Close(screen);
            }

            return true;
        }
    }
}

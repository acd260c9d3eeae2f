/*
 * Portrait Android activity for reporting a missing brand: once MvvmCross supplies its view model,
 * it inflates the layout, adds a toolbar and titles it from the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using RenvaRex.Core.ViewModels.Brands;
using MvvmCross;

namespace RenvaRex.Droid.Views.Brands
{
    [Activity(Label = "Report Missing Brand", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class BrandReportMissingView : BaseView<BrandReportMissingViewModel>, View.IOnClickListener
    {
        protected override void OnViewModelSet()
        {
            base.SetContentView(Resource.Layout.Brand_Report_Missing_View);

            CreateToolbar("Toolbar_Img_Back", true);
            // The title is read here because ViewModel is only populated when MvvmCross calls
            // OnViewModelSet.
            SupportActionBar.Title = ViewModel.ViewName;
            base.OnViewModelSet();
        }
    }
}

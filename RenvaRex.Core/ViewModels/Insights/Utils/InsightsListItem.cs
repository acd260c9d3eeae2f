using MvvmCross.ViewModels;
using RenvaRex.Core.Models.Insights;

namespace RenvaRex.Core.ViewModels.Insights.Utils;

/// <summary>
/// One row of the insights list built by IInsightsDataTransform: a figure and its name. A user
/// row shows as loading until the figure named by its flag arrives.
/// </summary>
public class InsightsListItem : MvxNotifyPropertyChanged
{
    private string _value;
    private bool _isLoading;

    public string Title { get; set; }

    public ProfileAnalyticFlags Flag { get; set; }

    public string Value
    {
        get => _value;
        set => SetProperty(ref _value, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }
}

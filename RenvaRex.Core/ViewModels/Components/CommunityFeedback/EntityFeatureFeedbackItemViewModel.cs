using RenvaRex.Core.CustomMvx.ViewModels;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

/// <summary>
/// One feature row of the entity features list; filled by the item builder. In edit mode the
/// user answers yes, no or unknown; the read-only row shows what the community said.
/// </summary>
public class EntityFeatureFeedbackItemViewModel : BaseNotifyPropertyChanged
{
    private string _name;
    private string _summaryText;
    private bool _isEditMode;
    private EntityFeatureFeedbackAnswer? _answer;

    public int FeatureId { get; set; }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    /// <summary>
    /// The community's answers as text, e.g. "12 yes · 3 no".
    /// </summary>
    public string SummaryText
    {
        get => _summaryText;
        set => SetProperty(ref _summaryText, value);
    }

    public bool IsEditMode
    {
        get => _isEditMode;
        set => SetProperty(ref _isEditMode, value);
    }

    /// <summary>
    /// The signed-in user's answer, null when not answered.
    /// </summary>
    public EntityFeatureFeedbackAnswer? Answer
    {
        get => _answer;
        set
        {
            SetProperty(ref _answer, value);
            RaisePropertyChanged(nameof(IsYes));
            RaisePropertyChanged(nameof(IsNo));
            RaisePropertyChanged(nameof(IsUnknown));
        }
    }

    public bool IsYes => Answer == EntityFeatureFeedbackAnswer.Yes;

    public bool IsNo => Answer == EntityFeatureFeedbackAnswer.No;

    public bool IsUnknown => Answer == EntityFeatureFeedbackAnswer.Unknown;

    public IMvxAsyncCommand SelectedCommand { get; set; }

    public IMvxAsyncCommand YesCommand { get; set; }

    public IMvxAsyncCommand NoCommand { get; set; }

    public IMvxAsyncCommand UnknownCommand { get; set; }
}

// Stand-in for MvvmCross's Android platform (no Android workload here): MvxFragmentPresentationAttribute, "show this view as a fragment in a host activity".
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
{
    public MvxFragmentPresentationAttribute()
    {
    }

    public MvxFragmentPresentationAttribute(
        Type activityHostViewModelType = null,
        int fragmentContentId = global::Android.Resource.Id.Content,
        bool addToBackStack = false,
        Type fragmentHostViewType = null,
        string tag = null)
    {
        ActivityHostViewModelType = activityHostViewModelType;
        FragmentContentId = fragmentContentId;
        AddToBackStack = addToBackStack;
        FragmentHostViewType = fragmentHostViewType;
        Tag = tag;
    }

    /// <summary>
    /// The view model of the activity that hosts the fragment; when the top activity is not of
    /// it, that activity is shown first. Null: the top activity hosts it.
    /// </summary>
    public Type ActivityHostViewModelType { get; set; }

    /// <summary>
    /// The id of the view the fragment's view goes into (the activity's content by default).
    /// </summary>
    public int FragmentContentId { get; set; } = global::Android.Resource.Id.Content;

    public bool AddToBackStack { get; set; }

    /// <summary>
    /// A fragment type of the host activity whose child fragment manager hosts this fragment.
    /// </summary>
    public Type FragmentHostViewType { get; set; }

    public string Tag { get; set; }

    public int EnterAnimation { get; set; } = int.MinValue;

    public int ExitAnimation { get; set; } = int.MinValue;

    public int PopEnterAnimation { get; set; } = int.MinValue;

    public int PopExitAnimation { get; set; } = int.MinValue;

    public bool IsCacheableFragment { get; set; }
}

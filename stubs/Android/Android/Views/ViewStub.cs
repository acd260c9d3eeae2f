// Stand-in for Mono.Android (no Android workload here): Android.Views.ViewStub, a placeholder that inflates (to a plain frame) on request.
using Android.Content;

namespace Android.Views;

public sealed class ViewStub : View
{
    public ViewStub(Context context)
        : base(context)
    {
    }

    /// <summary>Puts a plain frame, made as its layout would be, where the stub stands in its parent.</summary>
    public View Inflate()
    {
        var view = LayoutInflater.From(Context).Inflate(0, null, false);
        if (Parent is ViewGroup parent)
        {
            var index = parent.IndexOfChild(this);
            parent.RemoveView(this);
            parent.AddView(view, index, LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
        }
        view.Id = Id;
        return view;
    }
}

// Stand-in for MvvmCross's Android platform (no Android workload here): MvxListItemView, a row that inflates its template into itself and binds it to its item.
using Android.Content;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views;

public class MvxListItemView : FrameLayout, IMvxListItemView, IMvxBindingContextOwner
{
    private readonly IMvxAndroidBindingContext _bindingContext;

    public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        : base(context)
    {
        _bindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
        TemplateId = templateId;
        // The stub's BindingInflate only inflates the template, so unlike MvvmCross no MvxBind
        // attributes in the row's layout get bound to the data context.
        _bindingContext.BindingInflate(templateId, this);
        Content = ChildCount > 0 ? GetChildAt(0) : this;
    }

    public IMvxBindingContext BindingContext
    {
        get => _bindingContext;
        set => throw new NotImplementedException("BindingContext is readonly in the list item");
    }

    public object DataContext
    {
        get => _bindingContext.DataContext;
        set => _bindingContext.DataContext = value;
    }

    public int TemplateId { get; }

    public View Content { get; set; }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.ClearAllBindings();
        }

        base.Dispose(disposing);
    }
}

// Stand-in for MvvmCross's Android platform (no Android workload here): MvxGridView, a grid view with a bindable adapter (ItemsSource, ItemTemplateId).
using System.Collections;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;

namespace MvvmCross.Platforms.Android.Binding.Views;

/// <summary>
/// Made from code or by a view lookup it gets an MvxAdapter (no layout attributes are read here).
/// </summary>
public class MvxGridView : GridView
{
    private IMvxAdapter _adapter;

    public MvxGridView(Context context, IAttributeSet attrs)
        : this(context, attrs, new MvxAdapter(context))
    {
    }

    public MvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
        : base(context, attrs)
    {
        if (adapter != null)
        {
            Adapter = adapter;
        }
    }

    protected MvxGridView(IntPtr javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    /// <summary>
    /// A new adapter takes over the items and item template of the old one.
    /// </summary>
    public new IMvxAdapter Adapter
    {
        get => _adapter;
        set
        {
            var existing = Adapter;
            if (ReferenceEquals(existing, value))
            {
                return;
            }

            if (existing != null && value != null)
            {
                value.ItemsSource ??= existing.ItemsSource;
                if (value.ItemTemplateId == 0)
                {
                    value.ItemTemplateId = existing.ItemTemplateId;
                }
            }

            _adapter = value;
        }
    }

    [MvxSetToNullAfterBinding]
    public IEnumerable ItemsSource
    {
        get => Adapter?.ItemsSource;
        set
        {
            if (Adapter != null)
            {
                Adapter.ItemsSource = value;
            }
        }
    }

    public int ItemTemplateId
    {
        get => Adapter?.ItemTemplateId ?? 0;
        set
        {
            if (Adapter != null)
            {
                Adapter.ItemTemplateId = value;
            }
        }
    }
}

/*
 * A list item view that keeps its data context and inflates its template layout into itself
 * through the MvvmCross binding context when it is constructed.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace RenvaRex.Droid.Common.UI
{
    public class CustomMvxListItemView : CustomMvxBaseListItemView, IMvxListItemView
    {
        private readonly int _templateId;
        public CustomMvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, int templateId)
            : base(context, layoutInflaterHolder, dataContext)
        {
            _templateId = templateId;
            // Inflation happens in the constructor, so the bound child views exist as soon as
            // construction finishes.
            AndroidBindingContext.BindingInflate(templateId, this);
        }


        /// <summary>
        /// This path leaves the template id at zero and inflates no layout.
        /// </summary>
        protected CustomMvxListItemView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int TemplateId => _templateId;
        Android.Views.View IMvxListItemView.Content { get; set; }
    }
}

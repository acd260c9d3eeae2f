/*
 * Holds the string names of two custom binding properties and exposes them as extension methods,
 * so fluent binding code can write view.BindMessageModel() and get "MessageModel" without
 * repeating a string literal.
 */
using Android.Views;
using RenvaRex.Droid.Controls;
using MvvmCross.Platforms.Android.Binding;

namespace RenvaRex.Droid.CustomBindings
{
    internal class FAMvxPropertyBinding
    {        
        public const string ActionMessageView_MessageModel = "MessageModel";

        public const string MvxPopUpContext_ControlClick = "PopUpClick";
    }

    public static class FAMvxPropertyBindingExtensions
    {
        public static string BindMessageModel(this ActionMessageView a)
        {
            return FAMvxPropertyBinding.ActionMessageView_MessageModel;
        }

        public static string BindPopUpClick(this View a)
        {
            return FAMvxPropertyBinding.MvxPopUpContext_ControlClick;
        }
    }
}

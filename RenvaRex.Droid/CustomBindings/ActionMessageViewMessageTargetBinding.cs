/*
 * Copies every field of a bound action-message model onto an ActionMessageView in one pass, so a
 * view model can drive the whole message block, including its two buttons, through a single
 * one-way binding instead of ten separate ones.
 */
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Droid.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;
using Xamarin.Essentials;

namespace RenvaRex.Droid.CustomBindings
{
	public class ActionMessageViewMessageTargetBinding : MvxTargetBinding<ActionMessageView, ActionMessageModel>
	{
        /// <summary>
        /// Values only flow from the model to the view; nothing the user does is written back
        /// through this binding.
        /// </summary>
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public ActionMessageViewMessageTargetBinding(ActionMessageView target)
			: base(target)
		{			
		}

        protected override void SetValue(ActionMessageModel value)
        {
            // A null model leaves the view showing whatever it last displayed; nothing is cleared.
            if (value == null)
                return;

            Target.Title = value.Title;
            Target.Message = value.Text;
            Target.ImageName = value.ImageName;
            Target.ImageSize = value.ImageSize;
            Target.ImageStyle = value.ImageStyle;
            Target.Mode = value.Mode;
            Target.MainButtonCommand = value.MainActionCommand;
            Target.MainButtonTitle = value.MainActionText;
            Target.SecondButtonCommand = value.SecondaryActionCommand;
            Target.SecondButtonTitle = value.SecondaryActionText;
        }
	}
}

/*
 * Runs a bound command when the comment editor raises its Cancel event. The constructor subscribes
 * at once, SetValue only swaps the stored command, and Dispose detaches the handler, so the
 * command can change any number of times while one subscription stays in place.
 */
using System;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Views.Comments.Controls;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.Target;
using Xamarin.Essentials;

namespace RenvaRex.Droid.CustomBindings
{
	public class CommentEditorCancelTargetBinding : MvxTargetBinding<CommentEditorView, IMvxCommand>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        /// <summary>
        /// True from construction until Dispose detaches the handler, so the handler is removed
        /// only once.
        /// </summary>
        private bool _subscribed;
        private IMvxCommand _command;

        public CommentEditorCancelTargetBinding(CommentEditorView target)
			: base(target)
		{
			_subscribed = true;
            target.Cancel += Target_OnCancel;
		}

        private void Target_OnCancel(object sender, EventArgs e)
        {
            // With no command bound, the null-conditional yields null and the coalesce turns it
            // into false, so the event is ignored.
            if (_command?.CanExecute() ?? false)
            {
                _command.Execute();
            }
        }

        protected override void SetValue(IMvxCommand value)
        {
            _command = value;
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            if (isDisposing && Target != null)
            {
                if (_subscribed)
                {
                    Target.Cancel -= Target_OnCancel;
                    _subscribed = false;
                }
            }
        }
    }
}

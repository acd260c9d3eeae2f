/*
 * Posts the comment editor's current rich text through a bound generic command whenever the editor
 * raises PostText. The handler is attached in the constructor and removed in Dispose, while
 * SetValue only replaces the command it will call.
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
	public class CommentEditorPostTargetBinding : MvxTargetBinding<CommentEditorView, IMvxCommand<RichText>>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        private bool _subscribed;
        private IMvxCommand<RichText> _command;

        public CommentEditorPostTargetBinding(CommentEditorView target)
			: base(target)
		{
			_subscribed = true;
            target.PostText += Target_OnPost;
		}

        private void Target_OnPost(object sender, EventArgs e)
        {
            // Read when the event fires, not when the command was bound, so the command gets the
            // editor's latest content; the same instance is passed to both CanExecute and Execute.
            var content = Target.RichText;
            // No command bound, or CanExecute returning false for this content, means nothing is
            // posted.
            if (_command?.CanExecute(content) ?? false)
            {
                _command.Execute(content);
            }
        }

        protected override void SetValue(IMvxCommand<RichText> value)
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
                    Target.PostText -= Target_OnPost;
                    _subscribed = false;
                }
            }
        }
    }
}

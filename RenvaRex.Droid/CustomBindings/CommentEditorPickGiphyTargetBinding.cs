/*
 * Lets a bound MvvmCross command run when a CommentEditorView raises OnPickGiphy; the base
 * constructor attaches the handler and disposal detaches it.
 */
using RenvaRex.Droid.Views.Comments.Controls;

using MvvmCross.Commands;

namespace RenvaRex.Droid.CustomBindings
{
    public class CommentEditorPickGiphyTargetBinding : GenericCommandTargetBinding<CommentEditorView, IMvxCommand>
    {
        public CommentEditorPickGiphyTargetBinding(CommentEditorView target) : base(target)
        {
        }

        protected override void Subscribe()
        {
            // TriggerCommand skips the call when no command is bound or CanExecute is false.
            Target.OnPickGiphy += TriggerCommand;
        }

        protected override void Unsubscribe()
        {
            Target.OnPickGiphy -= TriggerCommand;
        }
    }
}

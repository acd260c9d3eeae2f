/*
 * Lets a bound MvvmCross command run when a CommentEditorView raises OnRemoveMedia; the base
 * constructor attaches the handler and disposal detaches it.
 */
using RenvaRex.Droid.Views.Comments.Controls;

using MvvmCross.Commands;

namespace RenvaRex.Droid.CustomBindings
{
    public class CommentEditorRemoveMediaTargetBinding : GenericCommandTargetBinding<CommentEditorView, IMvxCommand>
    {
        public CommentEditorRemoveMediaTargetBinding(CommentEditorView target) : base(target)
        {
        }

        protected override void Subscribe()
        {
            // Each raise of the event runs the command only if it is bound and executable.
            Target.OnRemoveMedia += TriggerCommand;
        }

        protected override void Unsubscribe()
        {
            Target.OnRemoveMedia -= TriggerCommand;
        }
    }
}

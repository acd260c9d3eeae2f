/*
 * Lets a bound MvvmCross command run when a CommentEditorView raises OnPickMedia; the base
 * constructor attaches the handler and disposal detaches it.
 */
using RenvaRex.Droid.Views.Comments.Controls;

using MvvmCross.Commands;

namespace RenvaRex.Droid.CustomBindings
{
    public class CommentEditorPickMediaTargetBinding : GenericCommandTargetBinding<CommentEditorView, IMvxCommand>
    {
        public CommentEditorPickMediaTargetBinding(CommentEditorView target) : base(target)
        {
        }

        protected override void Subscribe()
        {
            // Unsubscribe must remove this same handler, or the view keeps the binding alive.
            Target.OnPickMedia += TriggerCommand;
        }

        protected override void Unsubscribe()
        {
            Target.OnPickMedia -= TriggerCommand;
        }
    }
}

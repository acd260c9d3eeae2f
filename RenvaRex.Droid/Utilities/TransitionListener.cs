/*
 * Forwards the start and end of an Android transition as .NET events. When the transition ends, it
 * raises TransitionEnded, detaches itself from the transition and disposes its Java peer, so one
 * instance serves one transition. Cancel, pause and resume raise nothing and do not detach.
 */
using System;
using Android.Transitions;
using Java.Lang;

namespace RenvaRex.Droid.Utilities;

    public class TransitionListener : Java.Lang.Object, Android.Transitions.Transition.ITransitionListener
    {
        public void OnTransitionCancel(Transition transition)
        {
        }

        public void OnTransitionEnd(Transition transition)
        {
            TransitionEnded?.Invoke(this, new EventArgs());
            // Detaching before disposing keeps the transition from holding a listener whose peer
            // has been released.
            transition.RemoveListener(this);
            this.Dispose();
        }

        public void OnTransitionPause(Transition transition)
        {
        }

        public void OnTransitionResume(Transition transition)
        {
        }

        public void OnTransitionStart(Transition transition)
        {
            TransitionStarted?.Invoke(this, new EventArgs());
        }

        public event EventHandler TransitionEnded;
        public event EventHandler TransitionStarted;
    }

/*
 * Event arguments that hold one RectF, set once by the constructor and read through P0.
 */
using System;
using Android.Graphics;

namespace Com.Pellavex.Ucrop.Callback {
    public class OverlayViewChangeEventArgs : EventArgs {
        private RectF p0;
        public OverlayViewChangeEventArgs(RectF p0) {
            this.p0 = p0;
        }

        public RectF P0 { get => p0; }
    }
}

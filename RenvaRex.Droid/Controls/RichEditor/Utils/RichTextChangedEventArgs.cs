/*
 * Event data carrying the RichText of a rich text change.
 */
using System;
using RenvaRex.Core.Models.Text;

namespace RenvaRex.Droid.Controls.RichEditor.Utils
{
    public class RichTextChangedEventArgs : EventArgs
    {
        public RichText RichText { get; set; }
    }

}

/*
 * Renders a bound attributed text into a TextView by converting it with RichTextConverter.Parse,
 * with code blocks enabled, and assigning the result to TextFormatted.
 */
using Android.Widget;
using RenvaRex.Core.Models.Text;
using RenvaRex.Droid.Controls.RichEditor.Utils;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platforms.Android.Binding.Target;

namespace RenvaRex.Droid.CustomBindings
{
	public class TextViewAttributedTextTargetBinding : MvxTargetBinding<TextView, AttributedText>
	{
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

		public TextViewAttributedTextTargetBinding(TextView target)
			: base(target)
		{			
		}
		
        protected override void SetValue(AttributedText value)
        {
            // Each new value replaces the whole formatted text; nothing is merged with the
            // previous content.
            Target.TextFormatted = RichTextConverter.Parse(value, useCodeBlock: true);
        }
	}
}

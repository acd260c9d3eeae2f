/*
 * Applies a bound string to an Android view's background: the string is first looked up as a field
 * name on Resource.Drawable, and only if that gives no positive id is it parsed as a color.
 */
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;
using System.Reflection;
using Android.Views;

namespace RenvaRex.Droid.CustomBindings
{
    /// <summary>
    /// Android only binding that sets a view's background from a drawable name or a color string.
    /// </summary>
    public class ViewBackgroundBinding : MvxAndroidTargetBinding
    {
        /// <summary>
        /// Kept for the background calls, which are skipped when it is null.
        /// </summary>
        View _view = null;

        public ViewBackgroundBinding(View view) : base(view)
        {
            _view = view;
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (value != null)
            {
                string input = value.ToString();
                // A null or empty value leaves the current background unchanged.
                if (input.Length > 0)
                {
                    int drawableId = GetDrawableId(input);
                    // Zero means no drawable field matched the name.
                    if (drawableId > 0)
                    {
                        _view?.SetBackgroundResource(drawableId);
                    }
                    else
                    {
                        // Android's Color.ParseColor throws for text that is not a recognised
                        // color, such as "#FF0000" or "red".
                        _view?.SetBackgroundColor(Android.Graphics.Color.ParseColor(input));
                    }
                }
            }
        }

        private int GetDrawableId(String drawableName)
        {
            int drawableId = 0;

            // The lookup is case-sensitive and matches only public fields, so the bound name must
            // match the drawable field exactly.
            FieldInfo field = typeof(Resource.Drawable).GetField(drawableName);
            if (field != null)
            {
                drawableId = (int)field.GetValue(null);
            }

            return drawableId;
        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }
    }
}

/*
 * Builds a multi-wheel value picker driven by a SubViewItem's converter, and supplies the
 * NumberPicker subclasses that the option picker also uses. A large text line at the top shows the
 * converter's current selection title. Below it, one wheel per converter component is added to a
 * centred row. Each wheel's rows, labels and start position come from the converter, and each
 * change is passed back to it using the wheel's Tag as the component index. Callers refresh the
 * title line through ShowNewValue and rebuild the wheels through UnitsChanged.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models.UI;
using RenvaRex.Droid.Utilities.Extensions;
using Java.Lang;

namespace RenvaRex.Droid.Controls
{
    public class SubViewItemPickerView : LinearLayout, NumberPicker.IOnValueChangeListener
    {
        private SubViewItem _item;
        public List<CustomNumberPicker> _spinners;
        private LinearLayout _spinnerHorizontalContainer;
        private TextView _currentValue;
        private Context _ctx;

        public SubViewItemPickerView(Context ctx, SubViewItem item) : base(ctx)
        {
            _item = item;
            _ctx = ctx;
            // Spaces in the caption key become underscores, so "Max Depth" gives
            // "Picker_Ctl_Max_Depth"; a null key leaves just the prefix.
            ContentDescription = $"Picker_Ctl_{item.CaptionKeyValue?.Replace(" ", "_")}";

            Orientation = Android.Widget.Orientation.Vertical;
            _spinners = new List<CustomNumberPicker>();
            _currentValue = new TextView(Context);
            _currentValue.SetTextColor(Android.Graphics.Color.Black);
            _currentValue.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, LayoutParams.WrapContent)
            {
                TopMargin = 4.ToDIP(Resources),
                BottomMargin = 2.ToDIP(Resources)
            };
            _currentValue.TextSize = 25;
            _currentValue.Gravity = GravityFlags.CenterHorizontal;

            // Starts with the converter's current title; later updates arrive through
            // ShowNewValue.
            _currentValue.Text = _item.SubViewConverter.CurrentSelectionTitle;

            AddView(_currentValue);

            LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent,
                                                ViewGroup.LayoutParams.MatchParent);

            var container = new LinearLayout(Context);
            container.LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent,
                                                          ViewGroup.LayoutParams.WrapContent);
            container.SetGravity(GravityFlags.CenterHorizontal);
            _spinnerHorizontalContainer = new LinearLayout(ctx);
            _spinnerHorizontalContainer.LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

            PopulateSpinners();

            container.AddView(_spinnerHorizontalContainer);

            AddView(container);
        }

        private void PopulateSpinners()
        {
            _spinnerHorizontalContainer.RemoveAllViews();

            // Integer division shares 300 dip among the wheels, so 3 components give 100 each and
            // 7 give 42. Zero components would throw DivideByZeroException.
            var sizeOfPicker = 300 / _item.SubViewConverter.NumberComponents;

            sizeOfPicker = sizeOfPicker.ToDIP(Resources);

            for (int i = 0; i < _item.SubViewConverter.NumberComponents; i++)
            {
                var spinner = new CustomNumberPicker(_ctx);
                spinner.ContentDescription = "PickerControl";
                spinner.MinValue = 0;
                // The converter's row count for this component sets the range, so 10 rows give 0
                // to 9.
                spinner.MaxValue = _item.SubViewConverter.GetRowsFormComponent(i) - 1;
                spinner.SetFormatter(new Formatter(_item, i));

                spinner.DescendantFocusability = DescendantFocusability.BlockDescendants;
                spinner.Value = _item.SubViewConverter.GetDefaultSelected(i);
                spinner.SetOnValueChangedListener(this);

                // The Tag holds the component index, which OnValueChange reads back to tell the
                // converter which component changed.
                spinner.Tag = i;

                spinner.LayoutParameters = new LinearLayout.LayoutParams(sizeOfPicker, LayoutParams.MatchParent)
                {
                    LeftMargin = 3.ToDIP(Resources),
                    RightMargin = 3.ToDIP(Resources),
                };

                // Replaces the pass-through filter on the wheel's text field with an empty filter
                // set.
                HackForFixingInitialStateOnPicker(spinner);

                _spinners.Add(spinner);

                _spinnerHorizontalContainer.AddView(spinner);
            }
        }

        /// <summary>
        /// Rebuilding rereads the component count, row counts, labels and defaults from the
        /// converter.
        /// </summary>
        public void UnitsChanged()
        {
            PopulateSpinners();
        }

        public void ShowNewValue(string newValue)
        {
            _currentValue.Text = newValue;
        }

        private void HackForFixingInitialStateOnPicker(NumberPicker numberPicker)
        {
            if (numberPicker.GetChildAt(0) is EditText inputText)
                inputText.SetFilters(new IInputFilter[] { });
        }

        public class Formatter : Java.Lang.Object, NumberPicker.IFormatter
        {
            private SubViewItem _item;
            private int _idx;

            public Formatter(SubViewItem item, int idx)
            {
                _idx = idx;
                _item = item;
            }

            /// <summary>
            /// Labels come from the converter for this wheel's component and the given row.
            /// </summary>
            public string Format(int value)
            {
                return _item.SubViewConverter.GetDisplayValueForComponentRow(_idx, value);
            }
        }

        public void OnValueChange(NumberPicker picker, int oldVal, int newVal)
        {
            // The Tag was set from the component index in PopulateSpinners, so it unboxes back to
            // that int.
            int index = (int) picker.Tag;
            _item.SubViewConverter.Selected(index, newVal);
        }

        /// <summary>
        /// Returns null when no item is set.
        /// </summary>
        public string Text => _item?.GetDisplayValue();

        /// <summary>
        /// Styles NumberPicker's internal text field. Every AddView overload is overridden so the
        /// styling is applied whichever overload the base picker uses to add its children.
        /// </summary>
        public class CustomNumberPicker : NumberPicker
        {
            public CustomNumberPicker(Context ctx) : base(ctx)
            {
            }

            protected virtual int ChildTextSize => 25;

            public override void AddView(View child)
            {
                base.AddView(child);
                UpdateView(child);
            }

            public override void AddView(View child, int index)
            {
                base.AddView(child, index);
                UpdateView(child);
            }

            public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
            {
                base.AddView(child, index, @params);
                UpdateView(child);
            }

            public override void AddView(View child, int width, int height)
            {
                base.AddView(child, width, height);
                UpdateView(child);
            }

            public override void AddView(View child, ViewGroup.LayoutParams @params)
            {
                base.AddView(child, @params);
                UpdateView(child);
            }

            private void UpdateView(View child)
            {
                // Only the text field is changed. Disabling it keeps the wheel scroll-only, and
                // single-line keeps long labels on one row.
                if (child is EditText)
                {
                    var et = child as EditText;
                    et.SetFilters(new IInputFilter[] {new MyInputFilter()});
                    et.TextSize = ChildTextSize;
                    et.Enabled = false;
                    et.SetSingleLine(true);
                }
            }

            public class MyInputFilter : Java.Lang.Object, IInputFilter
            {
                /// <summary>
                /// Returns the input unchanged, so any text passes.
                /// </summary>
                public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart,
                                                     int dend)
                {
                    return source;
                }
            }
        }

        /// <summary>
        /// Used for options with long text, so that names longer than 15 characters fit better.
        /// </summary>
        public class CustomSmallTextSizeNumberPicker : CustomNumberPicker
        {
            public CustomSmallTextSizeNumberPicker(Context ctx) : base(ctx)
            {
            }

            protected override int ChildTextSize => 14;
        }
    }
}

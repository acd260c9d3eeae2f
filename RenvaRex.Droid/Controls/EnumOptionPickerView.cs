/*
 * Shows a single scrolling wheel for choosing one item from a list of options and records which
 * option is chosen. The constructor nests a centred horizontal row inside this vertical layout and
 * fills the row through PopulateSpinners, which builds the wheel, sets its start position and
 * registers this view as its listener. The wheel then reports each new index through
 * OnValueChange, which keeps SelectedOption current for the caller to read, while
 * EnumOptionFormatter turns each index into the option's display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using RenvaRex.Core.Models.UI;
using RenvaRex.Droid.Utilities.Extensions;

namespace RenvaRex.Droid.Controls
{
    public class EnumOptionPickerView : LinearLayout, NumberPicker.IOnValueChangeListener
    {
        private readonly List<SubViewItemOption> _options;
        /// <summary>
        /// Gains one picker per PopulateSpinners call; RemoveAllViews clears only the container,
        /// not this list.
        /// </summary>
        public List<SubViewItemPickerView.CustomNumberPicker> _spinners;
        private readonly LinearLayout _spinnerHorizontalContainer;
        private readonly Context _ctx;
        private readonly int? _defaultSelection;

        public EnumOptionPickerView(Context ctx, List<SubViewItemOption> options, int? defaultSelection) : base(ctx)
        {
            _options = options;
            _ctx = ctx;
            // A null default becomes 0, so the HasValue branch in PopulateSpinners is always
            // taken.
            _defaultSelection = defaultSelection ?? 0;
            Orientation = Orientation.Vertical;
            ContentDescription = "EnumOptionPicker";

            _spinners = new List<SubViewItemPickerView.CustomNumberPicker>();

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

        public SubViewItemOption SelectedOption { get; private set; }

        private void PopulateSpinners()
        {
            _spinnerHorizontalContainer.RemoveAllViews();

            // Only one wheel is built, so it takes the whole 300 dip width.
            var sizeOfPicker = 300.ToDIP(Resources);

            // If any display name is longer than 15 characters, the picker with 14-size text is
            // used instead of size 25.
            var optionHasLongTextOption = _options?.Any(o => o.DisplayName?.Length > 15) ?? false;

            var spinner = optionHasLongTextOption ? new SubViewItemPickerView.CustomSmallTextSizeNumberPicker(_ctx) : new SubViewItemPickerView.CustomNumberPicker(_ctx);

            spinner.ContentDescription = "EnumOptionSpinner";

            spinner.MinValue = 0;
            // One row per option, so index n shows _options[n].
            spinner.MaxValue = _options.Count - 1;
            spinner.SetFormatter(new EnumOptionFormatter(_options));

            spinner.DescendantFocusability = DescendantFocusability.BlockDescendants;

            if (_defaultSelection.HasValue)
            {
                // The default is treated as one-based, so a default of 3 selects index 2, the
                // third option.
                spinner.Value = _defaultSelection.Value - 1;
                // Reads the index back from the picker, so SelectedOption matches the row actually
                // shown even before the user scrolls.
                SelectedOption = _options.ElementAt(spinner.Value);
            }

            spinner.SetOnValueChangedListener(this);

            spinner.Tag = 0;

            spinner.LayoutParameters = new LinearLayout.LayoutParams(sizeOfPicker, LayoutParams.MatchParent)
            {
                LeftMargin = 3.ToDIP(Resources),
                RightMargin = 3.ToDIP(Resources),
                TopMargin = 15.ToDIP(Resources),
            };

            // Replaces the picker's text-field filters with an empty set when its first child is
            // an EditText.
            HackForFixingInitialStateOnPicker(spinner);

            _spinners.Add(spinner);

            _spinnerHorizontalContainer.AddView(spinner);
        }

        /// <summary>
        /// Rebuilds the wheel from the same options and default.
        /// </summary>
        public void UnitsChanged()
        {
            PopulateSpinners();
        }

        private void HackForFixingInitialStateOnPicker(NumberPicker numberPicker)
        {
            if (numberPicker.GetChildAt(0) is EditText inputText)
                inputText.SetFilters(new IInputFilter[] { });
        }

        public class EnumOptionFormatter : Java.Lang.Object, NumberPicker.IFormatter
        {
            private List<SubViewItemOption> _items;

            public EnumOptionFormatter(List<SubViewItemOption> item)
            {
                _items = item;
            }

            /// <summary>
            /// The value must be a valid index into the option list.
            /// </summary>
            public string Format(int value)
            {
                return _items[value].DisplayName;
            }
        }

        /// <summary>
        /// Keeps SelectedOption in step with the wheel, so the caller can read the final choice
        /// when the dialog closes.
        /// </summary>
        public void OnValueChange(NumberPicker picker, int oldVal, int newVal)
        {
            SelectedOption = _options.ElementAt(newVal);
        }
    }
}

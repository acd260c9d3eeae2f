/*
 * Sign-up step header that inflates its own layout into itself and then keeps its back button,
 * step-number text and title text. The properties write straight into those text views, so they
 * rely on Initialize having run in the constructor.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace RenvaRex.Droid.Views.Registration.Controls
{
    /// <summary>
    /// Header of the numbered sign-up steps: a back button, the step number and the step title.
    /// </summary>
    public class RegistrationHeaderView : LinearLayout
    {
        private TextView _stepNumberText;
        private TextView _stepTitleText;
        private int _stepNumber;

        public RegistrationHeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Does not call Initialize, so the child views and Back are not looked up here.
        /// </summary>
        protected RegistrationHeaderView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The back button; the steps bind its click to their BackCommand.
        /// </summary>
        public View Back { get; private set; }

        public int StepNumber
        {
            get => _stepNumber;
            set
            {
                _stepNumber = value;
                // The int is kept in the field and shown as text, so the getter returns it without
                // parsing; 3 shows "3".
                _stepNumberText.Text = value.ToString();
            }
        }

        public string StepTitle
        {
            get => _stepTitleText.Text;
            set => _stepTitleText.Text = value;
        }

        private void Initialize()
        {
            // Attaching to this LinearLayout makes the inflated views its children, so the
            // FindViewById calls below can find them.
            LayoutInflater.From(Context).Inflate(Resource.Layout.view_registration_header, this, true);
            Back = FindViewById<ImageView>(Resource.Id.registration_header_back);
            _stepNumberText = FindViewById<TextView>(Resource.Id.registration_header_step_number);
            _stepTitleText = FindViewById<TextView>(Resource.Id.registration_header_step_title);
        }
    }
}

/*
 * On Android Nougat, turns a DatePickerDialog into the spinner-style date picker; on other
 * versions it behaves like a plain DatePickerDialog. Each constructor builds the base dialog and
 * then calls FixSpinner. The themed constructor also swaps in ThemeHoloLight on Nougat. FixSpinner
 * uses Java reflection, through FindField, to reach the dialog's private date picker and its
 * delegate. If that delegate is not a DatePickerSpinnerDelegate, it builds one, installs it and
 * re-applies the requested date.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang.Reflect;

namespace RenvaRex.Droid.Controls
{
    public class DatePickerDialogFixedNougatSpinner : DatePickerDialog
    {
        public DatePickerDialogFixedNougatSpinner(Context context, int themResId, IOnDateSetListener listener, int year, int month, int day)
            : base(context, (Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.Nougat) ? ThemeHoloLight : themResId, listener, year, month, day)
        {
            FixSpinner(context, year, month, day);

        }

        public DatePickerDialogFixedNougatSpinner(Context context, IOnDateSetListener listener, int year, int month, int day)
            : base(context, listener, year, month, day)
        {
            FixSpinner(context, year, month, day);
        }

        private void FixSpinner(Context context, int year, int month, int dayOfMonth)
        {

            if (Build.VERSION.SdkInt == Android.OS.BuildVersionCodes.Nougat)
            {
                try
                {
                    // Reads the dialog's own DatePicker instance out of the private mDatePicker
                    // field of DatePickerDialog.
                    DatePicker datePicker = (DatePicker)FindField(Java.Lang.Class.FromType(typeof(DatePickerDialog)), Java.Lang.Class.FromType(typeof(DatePicker)), "mDatePicker").Get(this);
                    Java.Lang.Class delegateClass = Java.Lang.Class.ForName("android.widget.DatePicker$DatePickerDelegate");
                    Field mDelegatorField = FindField(Java.Lang.Class.FromType(typeof(DatePicker)), delegateClass, "mDelegate");

                    Java.Lang.Object delegator = mDelegatorField.Get(datePicker);
                    Java.Lang.Class spinnerDelegateClass = Java.Lang.Class.ForName("android.widget.DatePickerSpinnerDelegate");
                    // A picker that already uses the spinner delegate keeps it; only another
                    // delegate class is replaced.
                    if (delegator.Class != spinnerDelegateClass)
                    {
                        mDelegatorField.Set(datePicker, null);
                        // Clears the picker's current child views so the replacement delegate
                        // starts from an empty picker.
                        datePicker.RemoveAllViews();

                        // Uses the first declared constructor and makes it accessible, because
                        // that class is not public API.
                        Java.Lang.Reflect.Constructor spinnerDelegateConstructor = spinnerDelegateClass.GetDeclaredConstructors()[0];
                        spinnerDelegateConstructor.Accessible = true;

                        // The arguments are the picker, the context, no attribute set, the default
                        // DatePickerStyle attribute and a style resource of 0.
                        delegator = spinnerDelegateConstructor.NewInstance(datePicker, context, null, Android.Resource.Attribute.DatePickerStyle, 0);
                        mDelegatorField.Set(datePicker, delegator);

                        // Re-applies the date given to this dialog, so the replacement delegate
                        // shows it.
                        datePicker.UpdateDate(year, month, dayOfMonth);
                    }
                    datePicker.CalendarViewShown = false;
                    datePicker.SpinnersShown = true;

                }

                catch (Exception ex)
                {
                    // Any failure, such as a missing field or class, is rethrown as a Java
                    // RuntimeException carrying the .NET exception's text.
                    throw new Java.Lang.RuntimeException(ex.ToString());
                }
            }


        }

        /// <summary>
        /// Returns the named field made accessible. If no field has that name, it scans the
        /// declared fields and returns the first that passes the type check. Otherwise it returns
        /// null.
        /// </summary>
        private Field FindField(Java.Lang.Class objectClass, Java.Lang.Class fieldClass, string expectedName)
        {
            try
            {
                Java.Lang.Reflect.Field field = objectClass.GetDeclaredField(expectedName);
                field.Accessible = true;
                return field;
            }
            catch (Java.Lang.NoSuchFieldException)
            { /* ignore */ }

            // search for it if it wasn't found under the expectedName
            foreach (Field field in objectClass.GetDeclaredFields())
            {
                if (Java.Lang.Class.FromType(field.GetType()) == fieldClass)
                {
                    field.Accessible = true;
                    return field;
                }
            }

            return null;
        }
    }



}

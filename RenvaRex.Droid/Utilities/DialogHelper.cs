using System;
using Android.App;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Droid.Utilities
{
    /// <summary>
    /// Dialogs built in code. ShowSocialLoginContinue returns its dialog made but not shown.
    /// </summary>
    public static class DialogHelper
    {
        /// <summary>
        /// Asks whether to go on signing in with the chosen method; Continue runs onContinue, Cancel
        /// (or closing the dialog) runs onCancel.
        /// </summary>
        public static Dialog ShowSocialLoginContinue(Activity activity, RegisterType loginType, Action onContinue, Action onCancel)
        {
            var dialog = new AlertDialog.Builder(activity)
                .SetTitle(loginType.ToString())
                .SetMessage($"Continue with {loginType}?")
                .SetPositiveButton("Continue", (sender, args) => onContinue?.Invoke())
                .SetNegativeButton(Strings.Cancel, (sender, args) => onCancel?.Invoke())
                .Create();
            dialog.CancelEvent += (sender, args) => onCancel?.Invoke();
            return dialog;
        }

        /// <summary>
        /// Shows the choices for a picked photo or video: view it, edit it (crop or trim) or remove
        /// it from the selection; the chosen action runs.
        /// </summary>
        public static Dialog ShowSelectedImageDialog(Activity activity, Action viewMedia, Action replaceMedia, Action removeMedia)
        {
            var actions = new[] { viewMedia, replaceMedia, removeMedia };
            var dialog = new AlertDialog.Builder(activity)
                .SetItems(new[] { Strings.ViewDetails, Strings.Edit, Strings.Remove }, (sender, args) => actions[args.Which]?.Invoke())
                .SetNegativeButton(Strings.Cancel, (sender, args) => { })
                .Create();
            dialog.Show();
            return dialog;
        }
    }
}

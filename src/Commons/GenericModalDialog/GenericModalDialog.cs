/*
 * DialogFragment that shows a message and a single button whose click runs the action the caller
 * passed to the constructor.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace BradeLia.Droid.Modules.Commons.GenericModalDialog
{
    /// <summary>
    /// A message with one button that runs the given action.
    /// </summary>
    public class GenericModalDialog : DialogFragment
    {
        private readonly string message;
        private readonly string buttonText;
        private readonly Action buttonAction;

        public GenericModalDialog(string message, string buttonText, Action buttonAction)
        {
            this.message = message;
            this.buttonText = buttonText;
            this.buttonAction = buttonAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false, because the DialogFragment itself places the
            // returned view into its dialog.
            var view = inflater.Inflate(Resource.Layout.layout_common_error_message_dialog_one_button, container, false);
            view.FindViewById<TextView>(Resource.Id.tvMessageDialogTitle).Text = message;
            var button = view.FindViewById<Button>(Resource.Id.btnMessageDialogConfirm);
            button.Text = buttonText;
            // The click only runs buttonAction, so the dialog stays open unless the action
            // dismisses it, as ReconnectionFragment's action does.
            button.Click += (c, e) => buttonAction();
            return view;
        }
    }
}

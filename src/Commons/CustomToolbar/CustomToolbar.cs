/*
 * A top bar view that inflates the custom_toolbar layout into itself. Screens can then set its
 * title and show or hide a back button that pops the navigation stack one step.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Navigation;

namespace BradeLia.Droid.Modules.Commons.CustomToolbar
{
    /// <summary>
    /// The screens' top bar: a title and a back button that goes up one screen.
    /// </summary>
    public class CustomToolbar : LinearLayout
    {
        private readonly TextView titleTextView;
        private readonly View backButton;

        public CustomToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(context, Resource.Layout.custom_toolbar, this);
            titleTextView = FindViewById<TextView>(Resource.Id.toolbar_title);
            backButton = FindViewById<View>(Resource.Id.toolbar_back);
            // FindNavController looks upward from this view when the button is clicked, so the bar
            // must sit inside a navigation host.
            backButton.Click += (c, e) => Navigation.FindNavController(this).NavigateUp();
        }

        public void SetTitle(string title)
        {
            titleTextView.Text = title;
        }

        public void ShowBackButton(bool show)
        {
            backButton.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}

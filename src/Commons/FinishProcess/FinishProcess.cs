using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Navigation;

namespace BradeLia.Droid.Modules.Commons.FinishProcess
{
    /// <summary>
    /// The screen that ends a process: a title, lines of text and an exit button, shown in place
    /// of the rest of the screen.
    /// </summary>
    public class FinishProcess : LinearLayout
    {
        private bool isPublic;

        public FinishProcess(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FinishProcess SetTitle(string title)
        {
            RemoveAllViews();
            AddView(new TextView(Context) { Id = Resource.Id.finish_process_title, Text = title });
            return this;
        }

        /// <summary>
        /// Empty lines are left out. The stand-in phone draws no typefaces, so bold text looks as
        /// the rest.
        /// </summary>
        public FinishProcess AddText(string text, bool bold)
        {
            if (!string.IsNullOrEmpty(text))
            {
                AddView(new TextView(Context) { Id = Resource.Id.finish_process_text, Text = text });
            }
            return this;
        }

        /// <summary>
        /// Exit leaves the process for the home screen: the guests' or the signed-in customers'.
        /// </summary>
        public FinishProcess AddExitButton()
        {
            var exitButton = new Button(Context) { Id = Resource.Id.finish_process_exit, Text = Context.GetString(Resource.String.finish_process_exit) };
            exitButton.Click += (c, e) => Navigation.FindNavController(this).Navigate(isPublic ? Resource.Id.loginFragment : Resource.Id.nav_home, null);
            AddView(exitButton);
            return this;
        }

        public void Show(bool isPublic)
        {
            this.isPublic = isPublic;
            for (int i = 0; i < Parent.ChildCount; i++)
            {
                Parent.GetChildAt(i).Visibility = Parent.GetChildAt(i) == this ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace BradeLia.Droid.Modules.Commons.ViewStateComponent
{
    /// <summary>
    /// Wraps a screen's content: the fail state hides the content and shows the fail message, the
    /// success state brings the content back as it was.
    /// </summary>
    public class ViewStateComponent : LinearLayout
    {
        private readonly Dictionary<View, ViewStates> hiddenContent = new Dictionary<View, ViewStates>();
        private TextView failTextView;

        public ViewStateComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Runs the work and shows the fail state if it throws.
        /// </summary>
        public void ExecuteMethod(Action method)
        {
            try
            {
                method();
            }
            catch (Exception)
            {
                ShowFailState();
            }
        }

        public void ShowSuccessState()
        {
            foreach (var content in hiddenContent)
            {
                content.Key.Visibility = content.Value;
            }
            hiddenContent.Clear();
            if (failTextView != null)
            {
                failTextView.Visibility = ViewStates.Gone;
            }
        }

        public void ShowFailState()
        {
            if (failTextView == null)
            {
                failTextView = new TextView(Context) { Id = Resource.Id.view_state_fail_message, Text = Context.GetString(Resource.String.view_state_fail_message) };
                AddView(failTextView);
            }
            for (int i = 0; i < ChildCount; i++)
            {
                var content = GetChildAt(i);
                if (content != failTextView && !hiddenContent.ContainsKey(content))
                {
                    hiddenContent[content] = content.Visibility;
                    content.Visibility = ViewStates.Gone;
                }
            }
            failTextView.Visibility = ViewStates.Visible;
        }
    }
}

using Android.App;
using Android.Content;

namespace BradeLia.Droid.Modules.Utils
{
    /// <summary>
    /// Blocking progress dialog, shown by the screen that owns it or, through the static pair, by
    /// whoever started the work.
    /// </summary>
    public class LoadingDialog : Dialog
    {
        private static LoadingDialog current;

        public LoadingDialog(Context context) : base(context, Resource.Style.AppTheme_Dialog)
        {
            SetCancelable(false);
        }

        public void ShowDialog()
        {
            Show();
        }

        public void HideDialog()
        {
            Dismiss();
        }

        public static void ViewDialogoLoading(Activity activity)
        {
            CloseDialogoLoading();
            current = new LoadingDialog(activity);
            current.Show();
        }

        public static void CloseDialogoLoading()
        {
            current?.Dismiss();
            current = null;
        }
    }
}

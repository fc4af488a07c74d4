// Stand-in for Android.App and AndroidX.Fragment on the stand-in phone: activities, activity results,
// dialogs and fragments, run by StandIn.Phone.
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        internal View Content;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Intent Intent { get; internal set; } = new();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);

        public void SetContentView(int layoutResID) => Content = LayoutInflater.From(this).Inflate(layoutResID, null, false);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish() => Phone.Finish(this);
    }

    public class Dialog : Java.Lang.Object
    {
        internal View Content;
        internal bool Cancelable = true;

        /// <summary>
        /// The theme resource is ignored in this stub.
        /// </summary>
        public Dialog(Context context, int themeResId) { Context = context; }

        public Context Context { get; }
        public Window Window { get; } = new();

        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(int layoutResID) => Content = LayoutInflater.From(Context).Inflate(layoutResID, null, false);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public void Show() { if (!Phone.Dialogs.Contains(this)) Phone.Dialogs.Add(this); }
        public void Dismiss() => Phone.Dialogs.Remove(this);
    }
}

namespace AndroidX.Fragment.App
{
    using Android.App;

    public class FragmentManager : Java.Lang.Object { }

    public class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new();
    }

    public class Fragment : Java.Lang.Object
    {
        public Bundle Arguments { get; set; }
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Android.Content.Res.Resources Resources => Activity.Resources;
        public View View { get; internal set; }

        public string GetString(int resId) => Activity.GetString(resId);

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public void StartActivityForResult(Intent intent, int requestCode) =>
            Phone.StartActivity(intent, (result, data) => OnActivityResult(requestCode, (int)result, data));

        /// <summary>Builds the view, as Android does each time the fragment comes to the screen.</summary>
        internal void CreateView()
        {
            View = OnCreateView(LayoutInflater.From(Activity), null, null);
            OnViewCreated(View, null);
        }
    }

    public class DialogFragment : Fragment
    {
        public void Show(FragmentManager manager, string tag)
        {
            // The manager and tag are ignored, and the dialog is built at once; on Android, Show
            // commits a fragment transaction that runs later on the main thread.
            Activity = Phone.Host;
            OnCreate(null);
            CreateView();
            Phone.Dialogs.Add(this);
        }

        /// <summary>
        /// No lifecycle callback such as OnDestroy runs on dismissal here, unlike Android.
        /// </summary>
        public void Dismiss() => Phone.Dialogs.Remove(this);
    }
}

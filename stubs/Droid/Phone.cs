// The stand-in phone itself: starts one screen of the app, takes the user's input, runs the main looper
// until the app is idle and prints the screen. stubs/Device and the tests drive it.
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Navigation;
using AndroidX.RecyclerView.Widget;
using Fr.Ganfra.MaterialSpinner;
using Google.Android.Material.TextField;

namespace StandIn
{
    /// <summary>The activity that hosts the app's fragments and their navigation graph.</summary>
    public class HostActivity : FragmentActivity
    {
        public NavController NavController { get; } = new();
    }

    /// <summary>Input that names no screen or no view on the screen.</summary>
    public class InputException : Exception
    {
        public InputException(string message) : base(message) { }
    }

    public static class Phone
    {
        static readonly List<(Activity activity, Action<Result, Intent> onResult)> activities = new();
        internal static readonly List<object> Dialogs = new();
        static readonly TimeSpan idleLimit = TimeSpan.FromSeconds(30);

        public static Assembly App { get; private set; }
        internal static HostActivity Host { get; private set; }
        internal static Context AppContext { get; } = new();
        internal static Activity CurrentActivity => activities.Count > 0 ? activities[^1].activity : Host;

        /// <summary>Prints what the phone has no screen for (a browser's address).</summary>
        internal static void Print(string line) => Console.WriteLine(line);

        public static void Init(Type resourceClass, string resourcesDir)
        {
            App = resourceClass.Assembly;
            AppResources.Init(resourceClass, resourcesDir);
        }

        /// <summary>Starts the app's fragment or activity of that class name, with the arguments or extras.</summary>
        public static void Start(string screen, Bundle arguments)
        {
            Looper.Reset();
            Dialogs.Clear();
            activities.Clear();
            View.ResetFocus();
            var type = App.GetTypes().FirstOrDefault(t => t.Name == screen && (typeof(Fragment).IsAssignableFrom(t) || typeof(Activity).IsAssignableFrom(t)))
                ?? throw new InputException("no screen " + screen);
            Run(() =>
            {
                Host = new HostActivity();
                if (typeof(Fragment).IsAssignableFrom(type))
                {
                    Host.NavController.Start(type, arguments);
                    return;
                }
                var intent = new Intent(Host, type);
                foreach (var kv in arguments.Values) intent.Extras.Values[kv.Key] = kv.Value;
                StartActivity(intent, null);
            });
        }

        static void Run(Action action)
        {
            Looper.Main.Post(_ => action(), null);
            Looper.Main.Run(idleLimit, true);
        }

        internal static void StartActivity(Intent intent, Action<Result, Intent> onResult)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            // The activity is created and its OnCreate runs before StartActivity returns, whereas
            // Android starts the new activity later, from the main looper.
            activities.Add((activity, onResult));
            activity.Create();
        }

        internal static void Finish(Activity activity)
        {
            var index = activities.FindIndex(a => a.activity == activity);
            if (index < 0) return;
            var onResult = activities[index].onResult;
            activities.RemoveAt(index);
            // The result reaches the starter as soon as Finish is called, whereas Android delivers
            // OnActivityResult later, when the starting activity comes back to the front.
            onResult?.Invoke(activity.ResultCode, activity.ResultData);
        }

        /// <summary>The visible view of that Resource.Id name in the top window (a dialog, else the screen).</summary>
        public static T Find<T>(string id) where T : View
        {
            int number;
            try { number = AppResources.IdOf("@id/" + id); }
            catch (InvalidOperationException) { throw new InputException("no id " + id); }
            var view = Visible(TopWindow()).FirstOrDefault(v => v.Id == number) ?? throw new InputException($"no visible view {id} on the screen");
            return view as T ?? throw new InputException($"{id} is a {view.GetType().Name}");
        }

        static View TopWindow() => Dialogs.Count > 0 ? DialogView(Dialogs[^1])
            : activities.Count > 0 ? activities[^1].activity.Content
            : Host.NavController.Top?.Fragment?.View;

        static View DialogView(object dialog) => dialog is Dialog d ? d.Content : ((DialogFragment)dialog).View;

        static IEnumerable<View> Visible(View view) =>
            view == null || view.Visibility != ViewStates.Visible ? Enumerable.Empty<View>()
            : view is ViewGroup g ? g.Children.SelectMany(Visible).Prepend(view) : new[] { view };

        public static void Tap(string id)
        {
            var view = Find<View>(id);
            Run(() =>
            {
                if (!view.Enabled) return;
                if (view is EditText) view.RequestFocus();
                view.PerformClick();
            });
        }

        public static void Type(string id, string text)
        {
            var view = Find<TextView>(id);
            Run(() =>
            {
                if (!view.Enabled) return;
                view.RequestFocus();
                view.Text = text;
            });
        }

        /// <summary>Picks item N of a spinner, a dropdown or a list.</summary>
        public static void Pick(string id, int position)
        {
            var view = Find<View>(id);
            Run(() =>
            {
                switch (view)
                {
                    case MaterialSpinner spinner: spinner.Pick(position); break;
                    case AutoCompleteTextView dropdown: dropdown.Pick(position); break;
                    case RecyclerView list: list.GetChildAt(position).PerformClick(); break;
                    default: throw new InputException($"{id} has no items");
                }
            });
        }

        public static void Focus(string id)
        {
            var view = Find<View>(id);
            Run(() => view.RequestFocus());
        }

        public static void Back() => Run(() =>
        {
            if (Dialogs.Count > 0)
            {
                // A DialogFragment has no cancelable flag here, so back always removes it, and it
                // gets no OnDestroy, unlike Android.
                if (Dialogs[^1] is not Dialog { Cancelable: false }) Dialogs.RemoveAt(Dialogs.Count - 1);
            }
            else if (activities.Count > 0) Finish(activities[^1].activity);
            else if (!Host.NavController.PopBackStack()) Print("(the first screen stays: back would close the app)");
        });

        /// <summary>Runs the looper for that long, delayed callbacks included, then until the app is idle.</summary>
        public static void Wait(double seconds)
        {
            Looper.Main.Run(TimeSpan.FromSeconds(seconds), false);
            Looper.Main.Run(idleLimit, true);
        }

        /// <summary>Builds the top fragment's view again, as on returning to it, after earlier screens' state changed.</summary>
        public static void Rebuild() => Run(() => { if (activities.Count == 0) Host.NavController.Top?.Fragment?.CreateView(); });

        /// <summary>The destination id of the top screen, and its arguments.</summary>
        public static string Screen => activities.Count > 0 ? activities[^1].activity.GetType().Name : AppResources.NameOf("Id", Host.NavController.Top.Destination);
        public static Bundle Arguments => Host.NavController.Top.Arguments;

        public static string Render()
        {
            var text = new StringBuilder();
            var entry = Host.NavController.Top;
            if (activities.Count > 0) Render(text.AppendLine("screen " + Screen), activities[^1].activity.Content, 1);
            else if (entry?.Fragment != null) Render(text.AppendLine("screen " + entry.Fragment.GetType().Name), entry.Fragment.View, 1);
            else text.AppendLine($"screen {Screen} (outside this code) {entry?.Arguments}");
            foreach (var dialog in Dialogs) Render(text.AppendLine("dialog " + dialog.GetType().Name), DialogView(dialog), 1);
            return text.ToString().TrimEnd();
        }

        static void Render(StringBuilder text, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            if (view.Id != 0) text.Append(' ', depth * 2).AppendLine(Describe(view));
            if (view is RecyclerView list)
                for (int i = 0; i < list.ChildCount; i++)
                    Render(text.Append(' ', depth * 2 + 2).AppendLine($"[{i}]"), list.GetChildAt(i), depth + 2);
            else if (view is ViewGroup group)
                foreach (var child in group.Children) Render(text, child, depth);
        }

        static string Describe(View view)
        {
            var line = new StringBuilder($"{AppResources.NameOf("Id", view.Id)} {view.GetType().Name}");
            if (view is CompoundButton box) line.Append(box.Checked ? " [x]" : " [ ]");
            if (view is TextView tv) line.Append(tv.Text.Length > 0 || tv.Hint == null ? $" \"{tv.Text}\"" : $" (hint \"{tv.Hint}\")");
            if (view is WebView web) line.Append($" \"{Regex.Replace(web.Data, "<[^>]+>", " ").Trim()}\"");
            if (view is MaterialSpinner spinner) line.Append($" \"{spinner.SelectedText}\"");
            var items = (view as MaterialSpinner)?.Adapter?.Items ?? (view as AutoCompleteTextView)?.Adapter?.Items;
            if (items != null) line.Append($" of [{string.Join(" | ", items)}]");
            if (view is TextInputLayout til && !string.IsNullOrEmpty(til.Error)) line.Append($" error \"{til.Error}\"");
            if (!view.Enabled) line.Append(" disabled");
            return line.ToString();
        }
    }
}

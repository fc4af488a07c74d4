// Stand-in for AndroidX (RecyclerView, ConstraintLayout, CardView, ContextCompat, Navigation), Material's
// TextInputLayout and Fr.Ganfra's MaterialSpinner on the stand-in phone.
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using StandIn;
using System.Xml.Linq;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>Shows every item of its adapter as a row; there is no scrolling, so rows are not recycled.</summary>
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// The layout manager is ignored here; in RecyclerView it measures and places the rows.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) { }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
            // A null adapter throws here, unlike RecyclerView, which accepts null to clear the
            // list.
            adapter.Owner = this;
            Refresh();
        }

        internal void Refresh()
        {
            RemoveAllViews();
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                // Each row gets a new holder built with view type 0 and nothing is reused, whereas
                // RecyclerView asks the adapter's GetItemViewType for each position and recycles
                // holders as rows scroll away.
                var holder = adapter.OnCreateViewHolder(this, 0);
                adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView Owner;
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            /// <summary>
            /// Rebuilds every row at once, on the calling thread; RecyclerView only schedules a new
            /// layout pass and binds the rows then.
            /// </summary>
            public void NotifyDataSetChanged() => Owner?.Refresh();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>The stand-in phone lays nothing out, so constraints are accepted and not drawn.</summary>
    public class ConstraintSet : Java.Lang.Object
    {
        public const int Top = 3;
        public const int Bottom = 4;
        public void Clone(ConstraintLayout layout) { }
        public void Connect(int startId, int startSide, int endId, int endSide, int margin) { }
        public void ApplyTo(ConstraintLayout layout) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The default style attribute is dropped here; CardView applies it.
        /// </summary>
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Gives only a single-colour list built from GetColor, while ContextCompat also loads
        /// selector resources whose colours depend on the view's state.
        /// </summary>
        public static ColorStateList GetColorStateList(Context context, int id) => new(context.Resources.GetColor(id, null));
    }
}

namespace AndroidX.Navigation
{
    public class NavOptions : Java.Lang.Object
    {
        internal int PopUpTo;
        internal bool Inclusive;

        public class Builder : Java.Lang.Object
        {
            readonly NavOptions options = new();
            public Builder SetPopUpTo(int destinationId, bool inclusive)
            {
                options.PopUpTo = destinationId;
                options.Inclusive = inclusive;
                return this;
            }
            public NavOptions Build() => options;
        }
    }

    public static class Navigation
    {
        /// <summary>
        /// The view is ignored and the host's controller is always returned, whereas Navigation
        /// walks up the view tree to find the controller of the NavHostFragment that holds the
        /// view.
        /// </summary>
        public static NavController FindNavController(View view) => Phone.Host.NavController;
    }

    /// <summary>Reads Resources/navigation/nav_graph.xml and keeps the back stack of the host.</summary>
    public class NavController : Java.Lang.Object
    {
        internal sealed class Entry
        {
            public int Destination;
            public Fragment.App.Fragment Fragment;
            public Bundle Arguments;
        }

        internal readonly List<Entry> BackStack = new();
        readonly XElement graph = XDocument.Load(Path.Combine(AppResources.Dir, "navigation", "nav_graph.xml")).Root;

        static int Id(XElement e, string attribute) => AppResources.IdOf(e.Attributes().FirstOrDefault(a => a.Name.LocalName == attribute)?.Value);

        IEnumerable<XElement> Destinations => graph.Elements().Where(e => e.Name.LocalName != "action");

        XElement Node(int id) => Destinations.FirstOrDefault(d => Id(d, "id") == id);

        internal Entry Top => BackStack.LastOrDefault();

        /// <summary>Opens a fragment as the first screen, as its destination in the graph when it has one.</summary>
        internal void Start(Type fragment, Bundle arguments)
        {
            var node = Destinations.FirstOrDefault(d => d.Attributes().Any(a => a.Name.LocalName == "name" && a.Value == fragment.FullName));
            Push(node == null ? 0 : Id(node, "id"), fragment, arguments);
        }

        public void Navigate(int resId, Bundle args) => Navigate(resId, args, null);

        public void Navigate(int resId, Bundle args, NavOptions navOptions)
        {
            var action = Node(Top?.Destination ?? 0)?.Elements().FirstOrDefault(a => a.Name.LocalName == "action" && Id(a, "id") == resId)
                ?? graph.Elements().FirstOrDefault(a => a.Name.LocalName == "action" && Id(a, "id") == resId);
            var destination = action == null ? resId : Id(action, "destination");
            var node = Node(destination) ?? throw new InvalidOperationException($"navigation destination {AppResources.NameOf("Id", resId)} is unknown to this NavController");
            int popUpTo = navOptions?.PopUpTo ?? 0;
            bool inclusive = navOptions?.Inclusive ?? false;
            if (popUpTo == 0 && action != null)
            {
                popUpTo = Id(action, "popUpTo");
                inclusive = action.Attributes().Any(a => a.Name.LocalName == "popUpToInclusive" && a.Value == "true");
            }
            if (popUpTo != 0 && BackStack.Any(e => e.Destination == popUpTo))
            {
                while (Top.Destination != popUpTo) Pop();
                if (inclusive) Pop();
            }
            var name = node.Attributes().FirstOrDefault(a => a.Name.LocalName == "name")?.Value;
            Push(destination, name == null ? null : Phone.App.GetType(name, true), new Bundle(args));
        }

        void Push(int destination, Type fragment, Bundle arguments)
        {
            var entry = new Entry { Destination = destination, Arguments = arguments };
            BackStack.Add(entry);
            if (fragment == null) return;
            // A fragment here only gets OnCreate, OnCreateView and OnViewCreated; an Android
            // fragment also goes through OnAttach, OnStart and OnResume.
            entry.Fragment = (Fragment.App.Fragment)Activator.CreateInstance(fragment);
            entry.Fragment.Arguments = arguments;
            entry.Fragment.Activity = Phone.Host;
            entry.Fragment.OnCreate(null);
            entry.Fragment.CreateView();
        }

        void Pop()
        {
            var entry = Top;
            BackStack.Remove(entry);
            // Only OnDestroy runs on removal, where Android also calls OnDestroyView and OnDetach.
            entry.Fragment?.OnDestroy();
        }

        public bool PopBackStack()
        {
            if (BackStack.Count < 2) return false;
            Pop();
            Top.Fragment?.CreateView();
            return true;
        }

        /// <summary>
        /// Up does the same as back here, while NavController.navigateUp goes to the parent
        /// destination of the graph, which can differ from the previous entry.
        /// </summary>
        public bool NavigateUp() => PopBackStack();
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Setting Error here does not turn ErrorEnabled on, as TextInputLayout does when it is
        /// given a non-null error.
        /// </summary>
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
        public string Hint { get; set; }
        /// <summary>
        /// The colours are ignored in this stub.
        /// </summary>
        public void SetErrorTextColor(ColorStateList colors) { }
    }
}

namespace Fr.Ganfra.MaterialSpinner
{
    public class MaterialSpinner : AdapterView
    {
        int selected = -1, reported = -1;

        public MaterialSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ArrayAdapter Adapter { get; set; }
        public int SelectedItemPosition => selected;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetPaddingSafe(int left, int top, int right, int bottom) { }

        /// <summary>As on Android, the listener hears of a selection made in code at the next layout pass.</summary>
        public void SetSelection(int position)
        {
            selected = position;
            Looper.Main.Post(_ => Report(), null);
        }

        internal void Pick(int position)
        {
            selected = position;
            Report();
        }

        void Report()
        {
            if (reported == selected) return;
            reported = selected;
            // The event args are empty here, with no position, view or id, which the Android event
            // carries.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs());
        }

        internal string SelectedText => selected >= 0 && Adapter != null ? Adapter.Items[selected] : null;
    }
}

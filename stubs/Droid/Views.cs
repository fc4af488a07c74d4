// Stand-in for Android.Views and Android.Widget on the stand-in phone: the view tree, the layout
// inflater and the widgets the app's layouts and code use.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class KeyEvent : Java.Lang.Object { }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// The colour is ignored in this stub. On Android, this call paints the system status bar.
        /// </summary>
        public void SetStatusBarColor(Color color) { }
    }

    public class View : Java.Lang.Object
    {
        static View focused;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs is not Attrs a) return;
            Id = a.Id;
            Visibility = a["visibility"] switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
            Enabled = a["enabled"] != "false";
        }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public bool Clickable { get; set; }
        public Drawable Background { get; set; }
        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public class FocusChangeEventArgs : EventArgs { }

        public interface IOnKeyListener { }

        /// <summary>
        /// The listener is dropped in this stub, so no key ever reaches it. Android calls it for
        /// key events sent to the view.
        /// </summary>
        public void SetOnKeyListener(IOnKeyListener listener) { }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool RequestFocus()
        {
            // Visibility is not checked in this stub, so a gone or invisible view still takes
            // focus. On Android, requestFocus returns false for such a view.
            if (!Focusable || !Enabled) return false;
            MoveFocus(this);
            return true;
        }

        public void ClearFocus()
        {
            if (focused == this) MoveFocus(null);
        }

        internal static void MoveFocus(View view)
        {
            var old = focused;
            if (old == view) return;
            focused = view;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs());
            view?.FocusChange?.Invoke(view, new FocusChangeEventArgs());
        }

        internal static void ResetFocus() => focused = null;

        internal virtual IEnumerable<View> Tree() { yield return this; }

        public T FindViewById<T>(int id) where T : View => (T)Tree().FirstOrDefault(v => v.Id == id);

        public static View Inflate(Context context, int resource, ViewGroup root) =>
            LayoutInflater.From(context).Inflate(resource, root, root != null);
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => Children[index];

        public void AddView(View child)
        {
            // A child that already has a parent is added again without complaint in this stub.
            // Android throws IllegalStateException in that case.
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>
        /// The removed children keep their Parent in this stub. Android clears each removed child's
        /// parent.
        /// </summary>
        public void RemoveAllViews() => Children.Clear();

        internal override IEnumerable<View> Tree() => Children.SelectMany(c => c.Tree()).Prepend(this);
    }

    /// <summary>Builds views from Resources/layout: an element's last dotted segment names the view class.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> types = new();
        readonly Context context;

        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(AppResources.Layout(resource));
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        View Build(System.Xml.Linq.XElement element)
        {
            var view = (View)Activator.CreateInstance(ViewType(element.Name.LocalName.Split('.').Last()), context, new Attrs(element));
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) group.AddView(Build(child));
            return view;
        }

        static Type ViewType(string name)
        {
            lock (types)
            {
                if (!types.TryGetValue(name, out var type))
                    types[name] = type = new[] { typeof(View).Assembly, Phone.App }
                        .SelectMany(a => a.GetTypes())
                        .FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t))
                        ?? throw new InvalidOperationException("no view class " + name);
                return type;
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Done = 6 }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is not Attrs a) return;
            text = a.Text("text") ?? "";
            Hint = a.Text("hint");
        }

        public string Text
        {
            get => text;
            set { text = value ?? ""; TextChanged?.Invoke(this, new TextChangedEventArgs()); }
        }

        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Both methods do nothing in this stub. On Android, they change the text colour and
        /// whether the cursor is shown.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetCursorVisible(bool visible) { }

        public interface IOnEditorActionListener
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        /// <summary>The stand-in phone has no soft keyboard, so no editor action reaches the listener.</summary>
        public void SetOnEditorActionListener(IOnEditorActionListener listener) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs());
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs { }

        /// <summary>A tap toggles the box before the click listener runs, as on Android.</summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ArrayAdapter : Java.Lang.Object
    {
        internal readonly string[] Items;

        ArrayAdapter(string[] items) { Items = items; }

        /// <summary>
        /// The item layout id is ignored in this stub, and SetDropDownViewResource below does
        /// nothing. Android uses both layouts to draw the items.
        /// </summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new(context.Resources.GetStringArray(textArrayResId));

        public void SetDropDownViewResource(int resource) { }
    }

    /// <summary>Base of the views that show one item of an adapter: spinners and dropdowns.</summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class ItemSelectedEventArgs : EventArgs { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ArrayAdapter Adapter { get; set; }
        public int Threshold { get; set; }
        public event EventHandler<AdapterView.ItemSelectedEventArgs> ItemSelected;

        /// <summary>Picking from the dropdown puts the item's text in the field.</summary>
        internal void Pick(int position)
        {
            Text = Adapter.Items[position];
            ItemSelected?.Invoke(this, new AdapterView.ItemSelectedEventArgs());
        }
    }
}

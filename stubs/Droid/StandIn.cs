// Stand-in phone internals: Android's main looper, its resource tables and the phone's data folder.
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn
{
    /// <summary>The main looper: one thread runs posted work, await continuations and delayed callbacks.</summary>
    public sealed class Looper : SynchronizationContext
    {
        readonly object gate = new();
        readonly Queue<(SendOrPostCallback callback, object state)> queue = new();
        readonly List<(DateTime at, Action action, object token)> delayed = new();
        int operations;

        public static Looper Main { get; private set; } = new();

        internal static void Reset() => Main = new Looper();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate) { queue.Enqueue((d, state)); Monitor.PulseAll(gate); }
        }

        public override void OperationStarted()
        {
            lock (gate) operations++;
        }

        public override void OperationCompleted()
        {
            lock (gate) { operations--; Monitor.PulseAll(gate); }
        }

        public void PostDelayed(Action action, long millis, object token)
        {
            lock (gate) { delayed.Add((DateTime.UtcNow.AddMilliseconds(millis), action, token)); Monitor.PulseAll(gate); }
        }

        public void RemoveCallbacks(object token)
        {
            lock (gate) delayed.RemoveAll(d => d.token == token);
        }

        /// <summary>
        /// Runs work until nothing is queued and no async void method is running (untilIdle), or for
        /// the whole span. An exception thrown by the work leaves through here, as a crash.
        /// </summary>
        public void Run(TimeSpan span, bool untilIdle)
        {
            var end = DateTime.UtcNow + span;
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                while (true)
                {
                    SendOrPostCallback callback = null; object state = null; Action due = null;
                    lock (gate)
                    {
                        var now = DateTime.UtcNow;
                        // Posted work always runs before a delayed callback that is already due,
                        // whereas Android's message queue runs messages in order of their due
                        // time.
                        if (queue.Count > 0)
                        {
                            (callback, state) = queue.Dequeue();
                        }
                        else if (delayed.Count > 0 && delayed.Min(d => d.at) <= now)
                        {
                            var first = delayed.OrderBy(d => d.at).First();
                            delayed.Remove(first);
                            due = first.action;
                        }
                        else
                        {
                            if ((untilIdle && operations <= 0) || now >= end) return;
                            var next = delayed.Count > 0 ? delayed.Min(d => d.at) : end;
                            Monitor.Wait(gate, (next < end ? next : end) - now);
                            continue;
                        }
                    }
                    if (due != null) due(); else callback(state);
                }
            }
            finally { SetSynchronizationContext(previous); }
        }
    }

    /// <summary>The layout inflater's view of one XML element's attributes.</summary>
    public sealed class Attrs : Android.Util.IAttributeSet
    {
        readonly XElement element;
        public Attrs(XElement element) { this.element = element; }
        public string this[string name] => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        /// <summary>
        /// An element with no id gives 0 here, while Android's View.NO_ID is -1.
        /// </summary>
        public int Id => AppResources.IdOf(this["id"]);
        public string Text(string name) => AppResources.Text(this[name]);
    }

    /// <summary>Android's resource tables, read from Resources/ by the constant names in the app's Resource class.</summary>
    public static class AppResources
    {
        static Type resource;
        static string dir;
        static Dictionary<string, XElement> values;

        public static string Dir => dir;

        public static void Init(Type resourceClass, string resourcesDir)
        {
            resource = resourceClass;
            dir = resourcesDir;
            values = Directory.GetFiles(Path.Combine(dir, "values"), "*.xml")
                .SelectMany(f => XDocument.Load(f).Root.Elements())
                .ToDictionary(e => e.Name.LocalName + "/" + e.Attribute("name").Value.Replace('.', '_'));
        }

        static Type Kind(string kind) => resource.GetNestedType(kind) ?? throw new InvalidOperationException("no Resource." + kind);

        public static string NameOf(string kind, int id) =>
            Kind(kind).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name
            ?? throw new InvalidOperationException($"no Resource.{kind} with id {id}");

        public static int IdOf(string reference)
        {
            if (reference == null) return 0;
            var name = reference.Substring(reference.IndexOf('/') + 1);
            return (int)(Kind("Id").GetField(name)?.GetValue(null) ?? throw new InvalidOperationException("no Resource.Id." + name));
        }

        static XElement Value(string tag, string kind, int id) =>
            values.TryGetValue(tag + "/" + NameOf(kind, id), out var e) ? e : throw new InvalidOperationException($"no {tag} {NameOf(kind, id)} in Resources/values");

        static string Unescape(string s) => Regex.Replace(s.Trim().Trim('"'), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);

        public static string String(int id) => Unescape(Value("string", "String", id).Value);

        public static string[] Array(int id) => Value("string-array", "Array", id).Elements("item").Select(i => Text(i.Value)).ToArray();

        public static string Color(int id) => Value("color", "Color", id).Value.Trim();

        public static string Drawable(int id) => NameOf("Drawable", id);

        /// <summary>A literal, or the text of an @string/ reference.</summary>
        public static string Text(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            var field = Kind("String").GetField(value.Substring(8)) ?? throw new InvalidOperationException("no Resource.String." + value.Substring(8));
            return String((int)field.GetValue(null));
        }

        public static XElement Layout(int id) => XDocument.Load(Path.Combine(dir, "layout", NameOf("Layout", id) + ".xml")).Root;

        /// <summary>Android's formatting: %s, %d and %1$s take the arguments in order or by number.</summary>
        public static string Format(string format, object[] args)
        {
            int next = 0;
            // Only %s, %d and %% are replaced, in plain or numbered form; other Java format
            // specifiers, such as %.2f or %x, are left as written, unlike Android's String.format.
            return Regex.Replace(format, @"%(?:(\d+)\$)?([sd%])", m =>
                m.Groups[2].Value == "%" ? "%" : Convert.ToString(args[m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++]));
        }
    }

    /// <summary>The phone's data folder, where Preferences and Realm keep their JSON files.</summary>
    public static class Storage
    {
        public static string Dir => Environment.GetEnvironmentVariable("DROID_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "bradelia-droid");

        public static string File(string name)
        {
            Directory.CreateDirectory(Dir);
            return Path.Combine(Dir, name);
        }
    }
}

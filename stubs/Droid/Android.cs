// Stand-in for Android's base APIs (Java.Lang, Android.OS, Util, Runtime, Graphics, Text, Content, Webkit)
// on the stand-in phone: only the members the app calls.
using StandIn;

namespace Java.Lang
{
    /// <summary>Base of the objects that Android hands to the app.</summary>
    public class Object { }
}

namespace Android
{
    /// <summary>Android's own resources.</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.Values) Values[kv.Key] = kv.Value; }
        public string GetString(string key) => Values.TryGetValue(key, out var v) ? v as string : null;
        public bool GetBoolean(string key) => Values.TryGetValue(key, out var v) && v is true;
        public void PutString(string key, string value) => Values[key] = value;
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public void PutInt(string key, int value) => Values[key] = value;
        /// <summary>
        /// Prints the pairs as space-separated key=value, unlike Android, whose toString gives a
        /// Bundle[...] form.
        /// </summary>
        public override string ToString() => string.Join(" ", Values.Select(kv => $"{kv.Key}={(kv.Value is bool b ? (b ? "true" : "false") : kv.Value)}"));
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => Environment.TickCount64;
    }

    /// <summary>Ticks on the main looper every interval until the time is up.</summary>
    public abstract class CountDownTimer : Java.Lang.Object
    {
        readonly long millisInFuture, interval;
        long end;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            interval = countDownInterval;
        }

        public CountDownTimer Start()
        {
            end = Environment.TickCount64 + millisInFuture;
            // Even a zero or negative time first goes through the looper here, unlike Android,
            // where Start calls OnFinish at once.
            Looper.Main.PostDelayed(Tick, 0, this);
            return this;
        }

        public void Cancel() => Looper.Main.RemoveCallbacks(this);

        void Tick()
        {
            var left = end - Environment.TickCount64;
            if (left <= 0) { OnFinish(); return; }
            OnTick(left);
            // The next tick waits the full interval, or what is left, after this one, unlike
            // Android, which also subtracts the time OnTick took so ticks keep to the interval.
            Looper.Main.PostDelayed(Tick, Math.Min(interval, left), this);
        }

        public abstract void OnTick(long millisUntilFinished);
        public abstract void OnFinish();
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public static class Log
    {
        /// <summary>
        /// Returns 0, unlike Android, which returns the number of bytes written.
        /// </summary>
        public static int Error(string tag, string message) { Console.Error.WriteLine($"E/{tag}: {message}"); return 0; }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly uint argb;
        Color(uint argb) { this.argb = argb; }
        public static readonly Color Transparent = new(0);
        internal static Color Parse(string hex) => new(Convert.ToUInt32(hex.TrimStart('#'), 16) | (hex.Length <= 7 ? 0xFF000000 : 0));
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal string Name;
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, TextVariationPassword = 128 }

    public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    using Android.Graphics;
    using Android.Graphics.Drawables;

    public class Resources : Java.Lang.Object
    {
        public class Theme : Java.Lang.Object { }

        public string GetString(int id) => AppResources.String(id);
        public string GetString(int id, params object[] args) => AppResources.Format(AppResources.String(id), args);
        public string[] GetStringArray(int id) => AppResources.Array(id);
        public Color GetColor(int id, Theme theme) => Color.Parse(AppResources.Color(id));
        public Drawable GetDrawable(int id, Theme theme) => new Drawable { Name = AppResources.Drawable(id) };
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Color color) { }
    }
}

namespace Android.Content
{
    using Android.OS;

    public class Context : Java.Lang.Object
    {
        public Res.Resources Resources { get; } = new();
        public string GetString(int id) => Resources.GetString(id);
        public string GetString(int id, params object[] args) => Resources.GetString(id, args);
    }

    public class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(Context context, Type type) { Component = type; }
        internal Type Component;
        internal readonly Bundle Extras = new();
        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public string GetStringExtra(string name) => Extras.GetString(name);
    }
}

namespace Android.Webkit
{
    using Android.Content;
    using Android.Util;

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    /// <summary>Holds the page it is given; the stand-in phone renders no HTML.</summary>
    public class WebView : Views.View
    {
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new();
        internal string Data = "";

        /// <summary>
        /// As on Android, the data is the body of a data: URL: base64 when the encoding says so, else
        /// URL-encoded, so a '#' ends the page and '%' starts an escape.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) =>
            Data = encoding == "base64" ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(data))
                : System.Uri.UnescapeDataString((data ?? "").Split('#')[0]);
    }
}

// Stand-in for Xamarin.Essentials (Preferences, Platform, Browser) and Plugin.Connectivity on the
// stand-in phone: the served Xamarin.Essentials package throws on this platform.
using System.Net.NetworkInformation;
using System.Text.Json.Nodes;
using StandIn;

namespace Xamarin.Essentials
{
    /// <summary>Kept in preferences.json in the phone's data folder.</summary>
    public static class Preferences
    {
        static string FilePath => Storage.File("preferences.json");

        static JsonObject Load() => File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();

        public static bool ContainsKey(string key) => Load().ContainsKey(key);

        public static string Get(string key, string defaultValue) => Load()[key]?.GetValue<string>() ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => Load()[key]?.GetValue<bool>() ?? defaultValue;

        public static void Set(string key, string value)
        {
            var all = Load();
            all[key] = value;
            File.WriteAllText(FilePath, all.ToJsonString());
        }
    }

    public static class Platform
    {
        public static Android.Content.Context AppContext => Phone.AppContext;
        public static Android.App.Activity CurrentActivity => Phone.CurrentActivity;
    }

    /// <summary>The stand-in phone has no browser: it prints the address.</summary>
    public static class Browser
    {
        public static Task OpenAsync(Uri uri)
        {
            Phone.Print("browser: " + uri);
            return Task.CompletedTask;
        }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new();
    }

    /// <summary>Asks the machine's network interfaces.</summary>
    public class Connectivity
    {
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}

// Stand-in for the analytics SDK that AdobeHelper calls: the events go to the phone's log (stderr).
namespace Com.Adobe.Marketing.Mobile
{
    public static class MobileCore
    {
        public static void TrackAction(string action, IDictionary<string, string> contextData) =>
            Console.Error.WriteLine($"analytics action: {action} {string.Join(", ", contextData ?? new Dictionary<string, string>())}");

        public static void TrackState(string state, IDictionary<string, string> contextData) =>
            Console.Error.WriteLine($"analytics state: {state} {string.Join(", ", contextData ?? new Dictionary<string, string>())}");
    }
}

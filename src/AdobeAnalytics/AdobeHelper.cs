using System.Collections.Generic;
using Com.Adobe.Marketing.Mobile;

namespace BradeLia.Droid.Modules.AdobeAnalytics
{
    public static class AdobeHelper
    {
        /// <summary>
        /// A transaction's step, e.g. "registration-step2", as an action with whether it starts.
        /// </summary>
        public static void TrackEvent(bool start, string transaction)
        {
            MobileCore.TrackAction(transaction, new Dictionary<string, string> { { "transactionStart", start ? "1" : "0" } });
        }

        public static void TrackScreen(string screenName, Dictionary<string, string> properties)
        {
            MobileCore.TrackState(screenName, properties);
        }
    }
}

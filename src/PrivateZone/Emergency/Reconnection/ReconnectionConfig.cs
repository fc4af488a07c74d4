/*
 * Carries the texts, status code and flags from which the reconnection presenter builds its finish
 * screen.
 */
using System;
namespace BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection
{
    public class ReconnectionConfig
    {
        public string status { get; set; }
        public string title { get; set; }
        public String body { get; set; }
        public String protocol { get; set; }
        public int statusCode { get; set; }
        public bool isValidSupply { get; set; }
    }
}

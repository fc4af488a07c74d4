namespace BradeLia.Droid.Modules.Constants
{
    public static class ReportNoLightConstants
    {
        public static class Request
        {
            /// <summary>
            /// The request subtype of each reason of no_light_report_reasons, in the array's order.
            /// </summary>
            public static readonly string[] SUB_REASON_ARRAY = { "601", "602", "603", "604" };
        }
    }
}

namespace BradeLia.Droid.Modules.Utils
{
    public static class NumberFormat
    {
        /// <summary>
        /// A comma decimal as a point one: "1234,5" gives "1234.5".
        /// </summary>
        public static string StringWithPoint(string number)
        {
            return number.Replace(",", ".");
        }
    }
}

/*
 * Hands a URL string to Xamarin.Essentials' Browser.OpenAsync; new Uri throws for a malformed or
 * null string.
 */
using System;
using Android.App;
using Xamarin.Essentials;

namespace BradeLia.Droid.Modules.Utils
{
    public static class BrowserUtils
    {
        public static void OpenBrowser(Activity activity, string url)
        {
            Browser.OpenAsync(new Uri(url));
        }
    }
}

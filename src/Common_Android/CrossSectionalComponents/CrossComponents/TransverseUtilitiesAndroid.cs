using Android.App;
using Android.Views;

namespace Common_Android.CrossSectionalComponents.CrossComponents
{
    public class TransverseUtilitiesAndroid
    {
        public static TransverseUtilitiesAndroid Intance { get; } = new TransverseUtilitiesAndroid();

        /// <summary>
        /// Hides the soft keyboard; the stand-in phone has none, so there is nothing to hide.
        /// </summary>
        public void HideKeyboard(Activity activity, View view)
        {
        }
    }
}

using Android.OS;
using Android.Views;
using AndroidX.Navigation;
using BradeLia.Droid.Modules.Utils;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace BradeLia.Droid.Modules.Core
{
    /// <summary>
    /// Base of the app's screens: inflates the layout the screen provides, lets it find its views
    /// once for each view built, and starts its navigations.
    /// </summary>
    public abstract class BaseFragment : Fragment
    {
        private NavController navController;

        public abstract int ProvideLayoutId();

        public abstract void FindViews(View view);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(ProvideLayoutId(), container, false);
            FindViews(view);
            return view;
        }

        public void SetNavController(View view)
        {
            navController = Navigation.FindNavController(view);
        }

        /// <summary>
        /// Screens that never called SetNavController take the controller from their own view.
        /// </summary>
        public NavigationClass Navigate(int actionId)
        {
            return new NavigationClass(navController ?? Navigation.FindNavController(View), actionId);
        }

        public void NavigateUp()
        {
            (navController ?? Navigation.FindNavController(View)).NavigateUp();
        }

        public void NavigateToSslException(int errorCode)
        {
            var extras = new Bundle();
            extras.PutInt("ERROR_CODE", errorCode);
            Navigate(Resource.Id.sslExceptionFragment).SetExtra(extras).Execute();
        }

        /// <summary>
        /// The bottom bar belongs to the home activity, which is outside this code; the screens that
        /// this code holds have none to show or hide.
        /// </summary>
        public void ShowBottomNav(bool show)
        {
        }
    }
}

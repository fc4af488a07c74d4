using Android.OS;
using AndroidX.Navigation;

namespace BradeLia.Droid.Modules.Utils
{
    /// <summary>
    /// One navigation, built step by step: the extras are read when Execute runs, so keys put in
    /// the bundle after SetExtra still travel.
    /// </summary>
    public class NavigationClass
    {
        private readonly NavController navController;
        private readonly int actionId;
        private readonly NavOptions.Builder options = new NavOptions.Builder();
        private Bundle extras;

        public NavigationClass(NavController navController, int actionId)
        {
            this.navController = navController;
            this.actionId = actionId;
        }

        /// <summary>
        /// The transition's animation resources are drawn by the device; this code holds none, so
        /// every type keeps the default transition.
        /// </summary>
        public NavigationClass SetAnimation(NavigationAnims.AnimType animType)
        {
            return this;
        }

        public NavigationClass SetExtra(Bundle bundle)
        {
            extras = bundle;
            return this;
        }

        public NavigationClass SetPopUpTo(int destinationId, bool inclusive)
        {
            options.SetPopUpTo(destinationId, inclusive);
            return this;
        }

        public void Execute()
        {
            navController.Navigate(actionId, extras, options.Build());
        }
    }
}

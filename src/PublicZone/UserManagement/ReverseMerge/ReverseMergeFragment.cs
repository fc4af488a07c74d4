/*
 * Asks for the password of the account being reverse-merged and passes the user's actions to
 * ReverseMergePresenter. The username is filled in from DataManager.UniqueIDAccount and locked
 * when known. The Enter button is enabled only while both fields hold at least two trimmed
 * characters. The presenter decides where to go next and calls back NavigateToHome,
 * NavigateToMerge or NavigateToSslAlert through IReverseMergeView. The navigation methods use the
 * controller taken in OnViewCreated.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Common.functions;
using BradeLia.Droid.Modules.Core;
using Google.Android.Material.TextField;
using AndroidX.Navigation;
using BradeLia.Droid.Modules.PublicZone.ReverseMerge.IView;
using BaseFragment = BradeLia.Droid.Modules.Core.BaseFragment;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.ReverseMerge
{
    public class ReverseMergeFragment : BaseFragment, IReverseMergeView
    {
        private Button btnReverseEnter;
        private Button btnReverseRecoverPassword;
        private LinearLayout llReverse;
        private LinearLayout llBtnBack;
        private EditText txtReversePassword;
        private TextInputLayout tilReverseUser;
        private TextView lblNameActivity;
        private TextView txtReverseUser;
        private ReverseMergePresenter reverseMergePresenter;
        private NavController navController;

        public ReverseMergeFragment() { }
        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_reverse_merge;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The presenter keeps this fragment as its view, so its callbacks can reach the
            // navigation methods below.
            reverseMergePresenter = new ReverseMergePresenter(this);
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Must be set before any presenter callback, since NavigateToHome and NavigateToMerge
            // use it.
            navController = Navigation.FindNavController(view);
        }
        public override void FindViews(View view)
        {
            btnReverseEnter = view.FindViewById<Button>(Resource.Id.btnReverseEnter);
            btnReverseRecoverPassword = view.FindViewById<Button>(Resource.Id.btnReverseRecoverPassword);
            llReverse = view.FindViewById<LinearLayout>(Resource.Id.llReverse);
            llBtnBack = view.FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            txtReverseUser = view.FindViewById<TextView>(Resource.Id.txtReverseUser);
            txtReversePassword = view.FindViewById<EditText>(Resource.Id.txtReversePassword);
            lblNameActivity = view.FindViewById<TextView>(Resource.Id.lblNameActivity);

            btnReverseRecoverPassword.SetTextColor(Activity.Resources.GetColor(Resource.Color.hughes_base_evvanix,null));

            // A known username is shown with a "Usuário " prefix and locked, so only the password
            // can be typed. The presenter's length check then counts the prefix: a username of "a"
            // gives "Usuário a", which is nine characters and passes the two-character minimum.
            if (!string.IsNullOrEmpty(DataManager.UniqueIDAccount.username))
            {
                txtReverseUser.Text = "Usuário " + DataManager.UniqueIDAccount.username;
                txtReverseUser.Focusable = false;
                txtReverseUser.Enabled = false;
            }

            // Only password edits re-check the Enter button; edits to the user field do not.
            txtReversePassword.TextChanged += (c, e) =>
            {
                reverseMergePresenter.TextChangeEditText(Activity, txtReverseUser, txtReversePassword,btnReverseEnter);
            };
            
            btnReverseEnter.Click += (c, e) =>
            {
                // The presenter disables this button while the request runs and enables it again
                // afterwards.
                reverseMergePresenter.ClickToRegisterNext(Activity, btnReverseEnter, txtReversePassword);
            };
            btnReverseRecoverPassword.Click += (c, e) =>
            {
                reverseMergePresenter.ClickRecoverPassword(Activity, btnReverseRecoverPassword);
            };
            llBtnBack.Visibility = ViewStates.Visible;
            llBtnBack.Click += (c, e) =>
            {
                Navigation.FindNavController(llBtnBack).PopBackStack();
            };

            lblNameActivity.Text = Resources.GetString(Resource.String.text_input_section_password);

            // Gives the shared typography component this fragment's activity.
            Common_Android.CrossSectionalComponents.CrossComponents.TypographyEvvanix.Intance.SetActivity(Activity);
        }

        public void NavigateToHome()
        {
            navController.Navigate(Resource.Id.action_reverseFragment_to_navigation_login, null);
        }
        public void NavigateToMerge()
        {
            navController.Navigate(Resource.Id.action_reverseFragment_to_mergeFragment, null);
        }

        #region [ NAV ]
        public void NavigateToSslAlert()
        {
            NavigateToSslException(-1);
        }
        #endregion
    }
}

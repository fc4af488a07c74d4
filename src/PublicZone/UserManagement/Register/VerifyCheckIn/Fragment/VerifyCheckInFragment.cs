/*
 * Lets the user enter the verification code sent during registration or migration, with a
 * five-minute countdown and a resend button. Code entry and the finish tap are handed to
 * VerifyCheckInPresenter, which calls back into this fragment through IVerifyCheckInView for
 * navigation and SSL alerts. FindViews starts the timer and wires all listeners. Resend tells the
 * two flows apart through the "isMigration" argument. OnDestroy sets isDestroyed and stops the
 * timer, so a resend still in flight does not restart a countdown for a screen that is gone.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Common.functions;
using Data.models.Session;
using BradeLia.Droid.Modules.AdobeAnalytics;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.IView;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.Presenter;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter;
using BradeLia.Droid.Modules.Utils;
using Google.Android.Material.TextField;
using AndroidX.Navigation;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;
using static Android.Widget.TextView;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.Fragment
{
    /// <summary>
    /// Implements IVerifyCheckInView, so the Navigate… methods and closeTimer are the hooks the
    /// presenter uses once a code has been checked.
    /// </summary>
    public class VerifyCheckInFragment : BaseFragment, IVerifyCheckInView
    {
        // Views
        Button btnVerifyCheckInResend;
        Button btnVerifyCheckInFinish;
        bool isMigration;
        private EditText txtVeriyCheckInCode;
        private LinearLayout llBtnBack;
        private TextInputLayout tilResetCodeVerifyCheckIn;
        private TextView lblNameActivity;
        private TextView lblVerifyCheckIn;

        // Presenter
        VerifyCheckInPresenter verifyCheckInPresenter;

        // Navigation
        private NavController navController;

        // Timer
        TimerOtpUtil timerManager;

        // Views
        public static TextView timerOtp = null;
        /// <summary>
        /// Static, so the last resend's migration flag is shared by every instance and outlives
        /// this screen.
        /// </summary>
        public static bool from = false;

        /// <summary>
        /// Extras handed to the finish screen; NavigateToFinishCheckIn puts the analytics
        /// transaction name into it.
        /// </summary>
        protected Bundle bundle = new Bundle();

        /// <summary>
        /// Elapsed-realtime timestamp of the last accepted resend tap, used to ignore taps that
        /// come in quick succession.
        /// </summary>
        private long mLastClickTime = 0;
        /// <summary>
        /// Checked after the awaited resend, because the send can complete after the fragment has
        /// been destroyed.
        /// </summary>
        private bool isDestroyed = false;
        public VerifyCheckInFragment() { }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_verify_check_in;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            verifyCheckInPresenter = new VerifyCheckInPresenter(this);
            // Fires the analytics event named by the caller only when such a name was passed in
            // the arguments.
            if (!string.IsNullOrEmpty(Arguments.GetString("ADOBE_TRANSACTION")))
                AdobeHelper.TrackEvent(true, Arguments.GetString("ADOBE_TRANSACTION"));
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            navController = Navigation.FindNavController(view);
        }

        public void NavigateToVerifyHome()
        {
            navController.Navigate(Resource.Id.action_verifyCheckInFragment_to_navigation_login, null);
        }
        public void NavigateToFinishCheckIn()
        {
            bundle.PutString("ADOBE_TRANSACTION", "registration-complete");
            // Only the registration origin sends the stepOK screen analytics; other origins
            // navigate without it.
            if (Arguments.GetString("ORIGIN").Equals("REGISTER"))
                AdobeTrackRegisterStepOk();
            // Passes "registration-complete" to the finish screen through the bundle so that
            // screen can track it.
            Navigate(Resource.Id.action_verifyCheckInFragment_to_finishCheckInFragment).SetAnimation(NavigationAnims.AnimType.TO_LOAD_PAGE).SetExtra(bundle).Execute();

        }
        public void NavigateToMerge()
        {
            navController.Navigate(Resource.Id.action_verifyCheckInFragment_to_mergeFragment, null);
        }
        public override void FindViews(View view)
        {
            // The countdown starts as soon as the views are found, from the "05:00" shown here.
            timerOtp = view.FindViewById<TextView>(Resource.Id.tvTimerCheckIn);
            timerOtp.Text = "05:00";
            timerManager = new TimerOtpUtil();
            timerManager.tvTimer = timerOtp;
            timerManager.Countdown();
            btnVerifyCheckInResend = view.FindViewById<Button>(Resource.Id.btnVerifyCheckInResend);
            btnVerifyCheckInFinish = view.FindViewById<Button>(Resource.Id.btnVerifyCheckInFinish);
            txtVeriyCheckInCode = view.FindViewById<EditText>(Resource.Id.txtVeriyCheckInCode);
            llBtnBack = view.FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            tilResetCodeVerifyCheckIn = view.FindViewById<TextInputLayout>(Resource.Id.tilResetCodeVerifyCheckIn);
            lblNameActivity = view.FindViewById<TextView>(Resource.Id.lblNameActivity);
            lblVerifyCheckIn = view.FindViewById<TextView>(Resource.Id.lblVerifyCheckIn);
            btnVerifyCheckInFinish.Text = Resources.GetString(Resource.String.page_finish_text_button);
            
            btnVerifyCheckInFinish.Click += (c, e) =>
            {
                // The timer manager is passed along so the presenter can take the countdown state
                // into account when checking the code.
                verifyCheckInPresenter.ClickEnterCheckInNext(Activity, txtVeriyCheckInCode.Text, btnVerifyCheckInFinish, timerManager);
            };

            btnVerifyCheckInResend.Click += async (c, e) =>
            {
                // The code field is cleared on every tap, even a tap that the one-second guard
                // then ignores.
                txtVeriyCheckInCode.Text = "";
                // Taps less than 1000 ms after the last accepted one do nothing else. For example,
                // a tap at 400 ms is dropped, while a tap at 1200 ms sends again and becomes the
                // new reference time.
                if ((SystemClock.ElapsedRealtime() - mLastClickTime) < 1000)
                {
                     
                }
                else
                {
                    mLastClickTime = SystemClock.ElapsedRealtime();
                    try {
                            // If reading the argument throws, the catch logs it and the resend
                            // falls back to the registration tag.
                            from = Arguments.GetBoolean("isMigration");
                    }
                    catch (Exception ex)
                    {
                        from = false;
                        Android.Util.Log.Error("VerifyCheckInFragment::onClick('btnVerifyCheckInResent'->",ex.Message);
                    }
                    if (from)
                    {
                        resendOtp("MIGRATION");
                    }
                    else
                    {
                        resendOtp("REGISTRATION");
                    }
                }
                

            };

            txtVeriyCheckInCode.TextChanged += (c, e) =>
            {
                // Each edit re-checks the code through the presenter, which gets the finish button
                // and the timer view.
                verifyCheckInPresenter.TextChangeEditText(Activity, txtVeriyCheckInCode, btnVerifyCheckInFinish, timerOtp);
            };
            llBtnBack.Visibility = ViewStates.Visible;

            llBtnBack.Click += (c, e) =>
            {
                Navigation.FindNavController(llBtnBack).PopBackStack();
            };


            // The header depends on the global migration flag, not on the "isMigration" argument
            // used for resending.
            if(DataManager.IsMigratrionProcess)
            {
                lblNameActivity.Text = Resources.GetString(Resource.String.change_screen_header);
            }
            else
            {
                lblNameActivity.Text = Resources.GetString(Resource.String.uniqueid_text_email_verification_code_header);
            }

            // The finish button starts disabled; the text-change handler above passes it to the
            // presenter.
            btnVerifyCheckInFinish.Enabled = false;
            lblVerifyCheckIn.Text = Resources.GetString(Resource.String.page_check_in_check_in_check_in_header);
            btnVerifyCheckInFinish.Text = Resources.GetString(Resource.String.page_finish_text_button);
            btnVerifyCheckInResend.SetTextColor(Resources.GetColor(Resource.Color.hughes_base_evvanix,null));
            
        }
        public override void OnDestroy()
        {
            isDestroyed = true;
            // Stops the countdown before the base teardown; isDestroyed is set first so a pending
            // reSendOtp sees it.
            timerManager.endCountDown();
            base.OnDestroy();
        }

        public async void reSendOtp(string tag)
        {
            // The timer restarts only after the send has finished, so the five minutes count from
            // the new code; a screen destroyed meanwhile keeps its timer stopped.
            await ValidationAndroid.sendMobileOTP(Activity, tag, true);
            if (isDestroyed) return;
            timerManager.endCountDown();
            timerManager.Countdown();
            timerManager.onTime = true;
        }

        public void resendOtp(string tag)
        {
            
               // Starts the async resend without awaiting it, so the click handler returns at
               // once.
               reSendOtp(tag);
            
        }
        public void closeTimer()
        {
            // Lets the presenter stop the countdown, for example once the code has been accepted.
            timerManager.endCountDown();
        }


        /// <summary>
        /// Sends the registration stepOK analytics data under the stepOK screen name, as in
        /// copyPageName.
        /// </summary>
        private void AdobeTrackRegisterStepOk()
        {
            var data = new System.Collections.Generic.Dictionary<string, string>();

            data.Add("digitalProperty", "app");
            data.Add("server", "app-prelogin area");
            data.Add("language", "pt");
            data.Add("level1", "prelogin-home");
            data.Add("level2", "registration");
            data.Add("level3", "stepOK");
            data.Add("copyPageName", "app:br:prelogin-home:registration:stepOK");
            data.Add("userStatus", "not logged");
            data.Add("processType", "transactional");
            data.Add("processName", "registration");
            // Fields with no value in this step are still sent, as empty strings.
            data.Add("userType", "");
            data.Add("processSubType", "");
            data.Add("processVersion", "");
            data.Add("processStepName", "stepOK");
            data.Add("processStepNumber", "OK");
            data.Add("processEngagement", "");

            AdobeHelper.TrackScreen("app:br:prelogin-home:registration:stepOK", data);

        }

        #region [ NAV ]
        public void NavigateToSslAlert()
        {
            // Passes -1 to the base SSL exception navigation.
            NavigateToSslException(-1);
        }
        #endregion
    }
}

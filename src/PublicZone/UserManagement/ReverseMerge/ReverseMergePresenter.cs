/*
 * Runs the reverse merge for an account that was merged during migration. The typed password is
 * sent with the migration token, username and channel from DataManager. The returned evvanixId and
 * tokens are stored, and the user's accounts are fetched. Those accounts lead either to the merge
 * screen, with the accounts that lack an Evvanix id, or to an account lookup that saves the
 * session and shows a welcome-back dialog leading home. Each service step returns quietly when
 * offline, ends early when the SSL check reports an issue (where the call is made), and shows the
 * response's error message when the call fails.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Widget;
using Bussines.Base;
using Bussines.Facade;
using Common.functions;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Create;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Data.services.Result;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.ReverseMerge.IView;
using BradeLia.Droid.Modules.SSLExceptionManager;
using BradeLia.Droid.Modules.Utils;
using Java.Lang;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Exception = System.Exception;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.ReverseMerge
{
    public class ReverseMergePresenter : BasePresenter
    {

        #region [ PROPERTIES ]
        /// <summary>
        /// Nulled in OnDestroy, which is why every callback into it uses a null check.
        /// </summary>
        public IReverseMergeView view;

        #endregion

        public ReverseMergePresenter(IReverseMergeView view)
        {
            this.view = view;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public void ClickRecoverPassword(Activity reverseMergeActivity, Button btnReverseRecoverPassword)
        {   
            // Opens the "RIO" regional reset-password page in the browser; OpenAsync is not
            // awaited, so the method returns at once.
            string urlApp = UserBusinessFacade.GetUrlResetPasswordSFForBrazilRegions("RIO");
            Browser.OpenAsync(new Uri(urlApp));
        }
        
        public void TextChangeEditText(Activity activity, TextView txtReverseUser, EditText txtReversePassword, Button btnReverseEnter)
        {
            // Both texts are trimmed before counting: "ab" enables the button, while " a " counts
            // as one character and disables it.
            if (txtReverseUser.Text.Trim().Length >= 2 && txtReversePassword.Text.Trim().Length >= 2)
            {
                btnReverseEnter.Background = activity.Resources.GetDrawable(Resource.Drawable.general_primary_button, null);
                btnReverseEnter.SetTextColor(activity.Resources.GetColor(Resource.Color.neutral5, null));
                btnReverseEnter.Enabled = true;
            }
            else
            {
                btnReverseEnter.Background = activity.Resources.GetDrawable(Resource.Drawable.general_primary_button_disabled, null);
                btnReverseEnter.SetTextColor(activity.Resources.GetColor(Resource.Color.neutral2, null));
                btnReverseEnter.Enabled = false;
            }
            
        }

        /// <summary>
        /// async void because it is wired straight to a click handler, so the request's exceptions
        /// are caught here.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity, Button btnReverseEnter, EditText txtReversePassword)
        {
            // Disabling the button and showing the loading dialog before the await keeps a second
            // tap from starting another request.
            btnReverseEnter.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);
            // The typed password is stored in the shared account data before the request is made.
            DataManager.UniqueIDAccount.password = txtReversePassword.Text;
            try
            {
                await ReverseMergeService(activity, txtReversePassword);
            }
            catch (Exception)
            {
                // A call or an answer that fails on the way shows the generic error, and the
                // loading dialog still closes.
                ValidationAndroid.ShowErrorMessage(new ServiceResponse(), activity);
            }
            // Runs whether the flow succeeded, failed or threw, so the dialog always closes and
            // the button is enabled again.
            LoadingDialog.CloseDialogoLoading();
            btnReverseEnter.Enabled = true;
        }

        #region [ SERVICES ]
        private async Task ReverseMergeService(Activity activity, EditText txtReversePassword)
        {
            // Being offline ends the flow with no message; the caller still closes the loading
            // dialog.
            if (!CrossConnectivity.Current.IsConnected) return;
            var reverseRequest = ReverseMerge(txtReversePassword.Text);
            var response = await BusinessBase<UserBusinessFacade>.Instance.ReverseMergeAccount(reverseRequest);
            if (response.Success)
            {
                // The untyped response body is converted by serializing it to JSON and reading it
                // back as the typed response.
                string responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                ReverseMergeResponse reverseMergeResponse = JsonConvert.DeserializeObject<ReverseMergeResponse>(responseJson);

                // EvvanixId and the reverse response must be set before the account lookup,
                // because the sign-in path later reads reverseResponse.accessToken.
                DataManager.EvvanixId = reverseMergeResponse.evvanixId;
                DataManager.reverseResponse = reverseMergeResponse;
                await GetUserAccountsAfterReverseMerge("BR", activity);

            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }
        }

        private async Task GetUserAccountsAfterReverseMerge(string countryCode, Activity activity)
        {
            if (!CrossConnectivity.Current.IsConnected) return;

            //call business to Get user accounts 
            var response = await BusinessBase<UserBusinessFacade>.Instance.GetUserAccountsParameters(DataManager.UserDataMigration.email, DataManager.UserDataMigration.personalId, DataManager.UserDataMigration.personalIdCountry);
            // Blocks on the SSL check, and a true result stops the flow before the response is
            // used.
            if (SSLExceptionManagerCore.RetrieveResponse(response, this).Result) return;

            if (response.Success)
            {
                //check if we have an evvanix Id account Register to merge, otherwise continue
                string responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                GetUserAccountsResponse getUserAccountsResponse = JsonConvert.DeserializeObject<GetUserAccountsResponse>(responseJson);

                // The whole account list is stored before the route is chosen, whichever route is
                // taken.
                DataManager.UserAccounts = getUserAccountsResponse;
                bool hasEvvanixIdAccountToMerge = false;
                bool hasSameUsernameRegister = false;
                // Only the first entry with isEvvanixId decides the route, because both branches
                // break out of the loop.
                foreach (var userEntry in getUserAccountsResponse.Users)
                {
                    //composition has evvanix Id

                    if (userEntry.isEvvanixId)
                    {
                        // With one entry that is an Evvanix account whose email matches the
                        // username, no merge is needed. With two or more entries, the first
                        // Evvanix entry sends the user to the merge screen. A single Evvanix entry
                        // with another email sets neither flag, and a list with no Evvanix entry
                        // also falls through to the account lookup.
                        if (getUserAccountsResponse.Users.Length == 1 && userEntry.usernames.email == DataManager.UniqueIDAccount.username)
                        {
                            hasSameUsernameRegister = true;
                            break;
                        }else if (getUserAccountsResponse.Users.Length > 1)
                        {
                            hasEvvanixIdAccountToMerge = true;
                            break;
                        }
                    }
                      
                }

                if (hasEvvanixIdAccountToMerge)
                {
                    //go to merge activity
                    var accountsToMerge = new System.Collections.Generic.List<Account>();
                    foreach (var userEntry in getUserAccountsResponse.Users)
                    {
                        //composition NOT contain evvanix Id
                        if (!userEntry.isEvvanixId)
                        {
                            accountsToMerge.Add(new Account { username = userEntry.usernames.email, password = "", legacyChannel = userEntry.legacyChannel });
                        }
                    }

                    DataManager.MergeAccounts = accountsToMerge;
                    view?.NavigateToMerge();
                } else
                {
                    // Marks that the session about to be saved comes from user management.
                    DataManager.FromUserManagement = true;
                    var profileBody = new GetProfileBody();
                    // The access token from the reverse merge response is passed on as the
                    // session's token.
                    await SearchAccountInfo(DataManager.reverseResponse.accessToken, profileBody, activity);
                }
            }
            else
            {
                //error
                ValidationAndroid.ShowErrorMessage(response, activity);
            }

        }
        private async Task NotifyService(Activity activity)
        {
            if (!CrossConnectivity.Current.IsConnected) return;


            // Notifies the migration for the stored EvvanixId and then runs the same account
            // lookup as the no-merge route.
            var response = await BusinessBase<UserBusinessFacade>.Instance.NotifyMigrationUser("BR", DataManager.EvvanixId);

            if (SSLExceptionManagerCore.RetrieveResponse(response, this).Result) return;

            if (response.Success)
            {
                string responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                VerifyOTPResponse verifyOTPResponse = JsonConvert.DeserializeObject<VerifyOTPResponse>(responseJson);
                // If the body reports success as false, nothing further happens and no message is
                // shown.
                if (verifyOTPResponse.success)
                {
                    DataManager.FromUserManagement = true;
                    var getProfileBody = new GetProfileBody();
                    await SearchAccountInfo(DataManager.reverseResponse.accessToken, getProfileBody, activity);
                }
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }

        }

        private async Task SearchAccountInfo(string refresh_token, GetProfileBody getProfileBody, Activity activity)
        {
            if (!CrossConnectivity.Current.IsConnected) return;

            // Looks the account up by username only, with empty strings for the other two criteria
            // and "BR" as the country.
            var response = await BusinessBase<UserBusinessFacade>.Instance.SearchAccountInfo(DataManager.UniqueIDAccount.username, "", "", "BR");
            if (SSLExceptionManagerCore.RetrieveResponse(response, this).Result) return;
            if (response.Success)
            {
                string responseJson = JsonConvert.SerializeObject(response.ResponseBody);
                var searchAccountResponse = JsonConvert.DeserializeObject<SearchAccountResponse>(responseJson);

                // Only the first account returned is used for the username and saved account info.
                string username = searchAccountResponse.accounts[0].email;

                ValidationUtility.SaveUserSession(username, refresh_token, getProfileBody);
                
                ValidationUtility.SaveAccountInfo(searchAccountResponse.accounts[0], "BR");
                ValidationUtility.SaveAccountInfo(searchAccountResponse.accounts[0], "BR");
                DataManager.AccountInfoResponse = searchAccountResponse.accounts[0];
                // The session's Password field holds the token passed in, not the typed password.
                DataManager.UserSession = new UserSession
                {
                    Username = searchAccountResponse.accounts[0].email,
                    Password = refresh_token,
                    userData = getProfileBody
                };
                ValidationUtility.SaveUserSession(DataManager.UserSession.Username, DataManager.UserSession.Password, DataManager.UserSession.userData);

                //welcome back dialog

                var customDialog = new Dialog(activity, Resource.Style.AppTheme_Dialog);
                // The dialog cannot be dismissed, so Continue is the only way on; it goes home and
                // then sets the reload flags.
                customDialog.SetCancelable(false);
                customDialog.SetContentView(Resource.Layout.layout_common_error_message_dialog_one_button);
                var btnConfimar = customDialog.FindViewById<Button>(Resource.Id.btnMessageDialogConfirm);
                var lblTitle = customDialog.FindViewById<TextView>(Resource.Id.tvMessageDialogTitle);
                lblTitle.Text = activity.Resources.GetString(Resource.String.page_registration_welcome_back);
                btnConfimar.Text = activity.Resources.GetString(Resource.String.dialog_continue);
                btnConfimar.SetTextColor(activity.Resources.GetColor(Resource.Color.hughes_base_evvanix, null));
                btnConfimar.Click += async (c, e) =>
                {
                    customDialog.Dismiss();
                    view?.NavigateToHome();
                    DataManager.AfterResetFlow = false;
                    DataManager.ReloadViewResumen = true;
                };
                customDialog.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                customDialog.Show();
            }
            else
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
            }

        }
        #endregion

        #region [ UTILS ]

        /// <summary>
        /// Builds the request from the migration token, the stored username and channel, and the
        /// password just typed.
        /// </summary>
        static ReverseMergeRequest ReverseMerge(string passwordText)
        {
            var request = new ReverseMergeRequest
            {
                token = DataManager.MigrationToken,
                username = DataManager.UniqueIDAccount.username,
                password = passwordText,
                channel = DataManager.UniqueIDAccount.legacyChannel
            };

            return request;
        }
        #endregion

        public override void ShowSslExceptionAlert()
        {
            // Forwards the SSL alert to the view when it still exists.
            view?.NavigateToSslAlert();
        }
    }
}

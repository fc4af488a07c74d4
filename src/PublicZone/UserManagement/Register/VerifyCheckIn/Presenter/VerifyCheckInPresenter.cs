using Android.App;
using Android.Widget;
using Bussines.Base;
using Bussines.Facade;
using Common.functions;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.IView;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter;
using BradeLia.Droid.Modules.SSLExceptionManager;
using BradeLia.Droid.Modules.Utils;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.Presenter
{
    /// <summary>
    /// Checks the e-mailed code of the account being registered, or migrated, while it lives.
    /// </summary>
    public class VerifyCheckInPresenter : BasePresenter
    {
        private IVerifyCheckInView view;

        public VerifyCheckInPresenter(IVerifyCheckInView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Finish is enabled with a code typed while the timer, which reads 00:00 once the code has
        /// run out, still counts.
        /// </summary>
        public void TextChangeEditText(Activity activity, EditText txtCode, Button btnFinish, TextView tvTimer)
        {
            btnFinish.Enabled = txtCode.Text.Trim().Length > 0 && tvTimer.Text != "00:00";
        }

        /// <summary>
        /// An expired code is not sent; the right one ends the registration, or goes on to the
        /// merge in the migration process, and a wrong one shows the backend's message.
        /// </summary>
        public async void ClickEnterCheckInNext(Activity activity, string code, Button btnFinish, TimerOtpUtil timer)
        {
            btnFinish.Enabled = false;
            if (!timer.onTime)
            {
                return;
            }
            LoadingDialog.ViewDialogoLoading(activity);
            var response = await BusinessBase<UserBusinessFacade>.Instance.VerifyOTP(ValidationAndroid.OtpEmail(DataManager.IsMigratrionProcess), code.Trim());
            LoadingDialog.CloseDialogoLoading();
            btnFinish.Enabled = true;
            if (await SSLExceptionManagerCore.RetrieveResponse(response, this))
            {
                return;
            }
            if (!response.Success)
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
                return;
            }
            view?.closeTimer();
            if (DataManager.IsMigratrionProcess)
            {
                view?.NavigateToMerge();
            }
            else
            {
                view?.NavigateToFinishCheckIn();
            }
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }
    }
}

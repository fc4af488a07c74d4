using System;
using Android.App;
using Android.Widget;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.IView;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.Presenter
{
    public class VerifyCheckInPresenter : BasePresenter
    {
        private IVerifyCheckInView view;

        public VerifyCheckInPresenter(IVerifyCheckInView view)
        {
            this.view = view;
        }

        public void TextChangeEditText(Activity activity, EditText txtCode, Button btnFinish, TextView tvTimer)
        {
            throw new NotImplementedException();
        }

        public void ClickEnterCheckInNext(Activity activity, string code, Button btnFinish, TimerOtpUtil timer)
        {
            throw new NotImplementedException();
        }

        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }
    }
}

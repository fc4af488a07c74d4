using System;
using Android.Widget;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter
{
    public class TimerOtpUtil
    {
        public TextView tvTimer;
        public bool onTime;

        public void Countdown()
        {
            throw new NotImplementedException();
        }

        public void endCountDown()
        {
            throw new NotImplementedException();
        }
    }
}

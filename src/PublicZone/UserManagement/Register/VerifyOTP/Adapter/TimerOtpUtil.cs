using Android.OS;
using Android.Widget;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter
{
    /// <summary>
    /// The five-minute life of an e-mailed code, shown as "mm:ss" in tvTimer and ticking each
    /// second on the main looper; onTime turns false when it runs out.
    /// </summary>
    public class TimerOtpUtil
    {
        private const long CodeLifetime = 5 * 60 * 1000;

        public TextView tvTimer;
        public bool onTime;
        private OtpCountDown countDown;

        public void Countdown()
        {
            onTime = true;
            countDown = new OtpCountDown(this);
            countDown.Start();
        }

        public void endCountDown()
        {
            countDown?.Cancel();
        }

        private class OtpCountDown : CountDownTimer
        {
            private readonly TimerOtpUtil timer;

            public OtpCountDown(TimerOtpUtil timer) : base(CodeLifetime, 1000)
            {
                this.timer = timer;
            }

            public override void OnTick(long millisUntilFinished)
            {
                var seconds = (millisUntilFinished + 999) / 1000;
                timer.tvTimer.Text = $"{seconds / 60:D2}:{seconds % 60:D2}";
            }

            public override void OnFinish()
            {
                timer.onTime = false;
                timer.tvTimer.Text = "00:00";
            }
        }
    }
}

using Android.Widget;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.Presenter;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyOTP.Adapter;
using Common.functions;
using Data.models.Response.User.Retrieve;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, so the shared Phone and DataManager state
    /// is never touched by two tests at once.
    /// </summary>
    [Collection("phone")]
    public class VerifyCheckInTests
    {
        static void Finish(string code)
        {
            Phone.Type("txtVeriyCheckInCode", code);
            Phone.Tap("btnVerifyCheckInFinish");
        }

        [Fact]
        public void OnlyTheLastCodeSentFinishesTheRegistration()
        {
            EmptyPhone();
            DataManager.AccountInfoResponse = new AccountInfo { email = "codigo@example.com" };
            Start("VerifyCheckInFragment", ("ORIGIN", "REGISTER"));
            Assert.Equal("05:00", Text("tvTimerCheckIn"));
            // Waits past one full second so the timer has ticked from 05:00 to 04:59.
            Phone.Wait(1.2);
            Assert.Equal("04:59", Text("tvTimerCheckIn"));

            var code = CodeSentBy(() => Phone.Tap("btnVerifyCheckInResend"));
            Assert.Equal("05:00", Text("tvTimerCheckIn"));
            // Picks a wrong code that can never equal the one just sent. If the sent code is
            // "000000", "111111" is typed instead.
            Finish(code == "000000" ? "111111" : "000000");
            Assert.Equal("Código inválido.", Text("tvMessageDialogTitle"));
            Phone.Tap("btnMessageDialogConfirm");
            Finish(code);

            Assert.Equal("finishCheckInFragment", Phone.Screen);
        }

        [Fact]
        public void InTheMigrationTheCodeGoesToTheMigratingEmailAndOnToTheMerge()
        {
            EmptyPhone();
            DataManager.IsMigratrionProcess = true;
            DataManager.UserDataMigration = new AccountInfo { email = "migra@example.com" };
            try
            {
                Start("VerifyCheckInFragment", ("ORIGIN", "MIGRATION"), ("isMigration", true));
                Assert.Equal("Migração de conta", Text("lblNameActivity"));
                Finish(CodeSentBy(() => Phone.Tap("btnVerifyCheckInResend")));
                Assert.Equal("mergeFragment", Phone.Screen);
            }
            finally { DataManager.IsMigratrionProcess = false; }
        }

        [Fact]
        public void AnExpiredCodeCannotBeSent()
        {
            var context = new Android.Content.Context();
            var finish = new Button(context) { Enabled = true };
            var presenter = new VerifyCheckInPresenter(null);

            // A six-digit code still leaves Finish disabled once the timer shows 00:00.
            presenter.TextChangeEditText(null, new EditText(context, null) { Text = "123456" }, finish, new TextView(context) { Text = "00:00" });
            Assert.False(finish.Enabled);

            finish.Enabled = true;
            presenter.ClickEnterCheckInNext(null, "123456", finish, new TimerOtpUtil { onTime = false });
            Assert.False(finish.Enabled);
        }
    }
}

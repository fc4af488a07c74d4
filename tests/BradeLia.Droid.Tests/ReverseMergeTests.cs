using Android.Widget;
using Common.functions;
using Data.models.Request.User.Retrieve;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class ReverseMergeTests
    {
        /// <summary>What the login screens outside this code leave for an old account being moved.</summary>
        static void Migrating(string username, string channel, string token, string email, string document)
        {
            EmptyPhone();
            // These stand in for what the login screens leave: the old account, its token and the
            // customer's data.
            DataManager.UniqueIDAccount = new Account { username = username, legacyChannel = channel };
            DataManager.MigrationToken = token;
            DataManager.UserDataMigration = new AccountInfo { email = email, personalId = document, personalIdCountry = "BR" };
            Start("ReverseMergeFragment");
        }

        static void Enter(string password)
        {
            Phone.Type("txtReversePassword", password);
            Phone.Tap("btnReverseEnter");
        }

        [Fact]
        public void AnOldAccountAloneSignsInAndGoesHome()
        {
            // João has no unified account, so the old one becomes it; the session is stored and
            // confirming returns to login navigation.
            Migrating("joao@example.com", "APP", "tk-joao", "joao@example.com", "98765432100");
            Assert.Equal("Usuário joao@example.com", Text("txtReverseUser"));

            Enter("Antiga@123");

            Assert.Equal("Bem-vindo de volta!", Text("tvMessageDialogTitle"));
            Assert.Equal("joao@example.com", Assert.Single(DataManager.RealmInstance.All<UserSession>()).Username);
            Phone.Tap("btnMessageDialogConfirm");
            Assert.Equal("navigation_login", Phone.Screen);
        }

        [Fact]
        public void AUnifiedAccountBesideOldOnesGoesToTheMergeAfterTheRightPassword()
        {
            // Ana already has a unified account beside old WEB and APP ones, so the right password
            // leads to the merge list and no session is saved yet.
            Migrating("ana.costa@oldmail.example", "WEB", "tk-ana-web", "ana@example.com", "52998224725");
            // A one-letter password keeps Enter disabled.
            Phone.Type("txtReversePassword", "V");
            Assert.False(Phone.Find<Button>("btnReverseEnter").Enabled);

            // A wrong password gets the server's 401 message; the dialog must be dismissed before
            // trying again.
            Enter("Errada@1");
            Assert.Equal("Senha incorreta. Tente de novo.", Text("tvMessageDialogTitle"));
            Phone.Tap("btnMessageDialogConfirm");
            Enter("Velha@123");

            Assert.Equal("mergeFragment", Phone.Screen);
            Assert.Equal(new[] { "ana.costa@oldmail.example", "ana.app@oldmail.example" }, DataManager.MergeAccounts.Select(a => a.username));
            Assert.Empty(DataManager.RealmInstance.All<UserSession>());
        }

        [Fact]
        public void AFailureOnTheWayShowsTheErrorAndLetsTheUserTryAgain()
        {
            Migrating("ana.app@oldmail.example", "APP", "tk-ana-app", "ana@example.com", "52998224725");
            // With no migration data the flow cannot finish; the error must show and Enter must
            // work again.
            DataManager.UserDataMigration = null;

            Enter("App@4567");

            Assert.Equal("Não foi possível concluir. Tente mais tarde.", Text("tvMessageDialogTitle"));
            Phone.Tap("btnMessageDialogConfirm");
            Assert.True(Phone.Find<Button>("btnReverseEnter").Enabled);
        }

        [Fact]
        public void ForgotPasswordOpensTheResetPage()
        {
            Migrating("ana.app@oldmail.example", "APP", "tk-ana-app", "ana@example.com", "52998224725");
            // Printed captures the console, where opening the browser is logged.
            Assert.Equal("browser: https://www.utility-portal.example/pt/recuperar-senha.html?regiao=RIO", Printed(() => Phone.Tap("btnReverseRecoverPassword")).Trim());
        }
    }
}

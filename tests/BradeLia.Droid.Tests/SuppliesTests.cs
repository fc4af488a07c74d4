using Android.Views;
using Android.Widget;
using BradeLia.Droid.Modules.Commons.Supply.Adapter;
using BradeLia.Droid.Modules.Commons.Supply.Component;
using Common.functions;
using Data.models.Home;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class SuppliesTests
    {
        [Fact]
        public void GuestPicksASupplyAndGoesOnToPayment()
        {
            EmptyPhone();
            // preferences.json maps a supply number to a title, which is shown in place of the
            // address.
            File.WriteAllText(Path.Combine(Storage.Dir, "preferences.json"), "{\"3001002\": \"Casa da praia\"}");
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_PAYMENT"), ("CLIENT_ID", "123.456.789-09"));
            // The backend lists 3001001 twice: the repeat is dropped.
            Assert.Contains("[1]", Phone.Render());
            Assert.DoesNotContain("[2]", Phone.Render());
            Assert.Contains("sms_supply_address_titulo_tv TextView \"Casa da praia\"", Phone.Render());

            // In the payment flow the picked supply and the client id are passed on as given,
            // formatting included.
            Phone.Pick("fsse_supply_recycler", 1);

            Assert.Equal("paymentSummaryFragment", Phone.Screen);
            Assert.Equal("3001002", Phone.Arguments.GetString("SUPPLY_NUMBER"));
            Assert.Equal("123.456.789-09", Phone.Arguments.GetString("CLIENT_ID"));
        }

        [Fact]
        public void SignedInPickBecomesTheOneMainSupplyBeforeTheReportOpens()
        {
            SignedIn("3001001", "3001002");
            Start("SuppliesFragment", ("ORIGIN", "PRIVATE_REPORT_NO_LIGHT"));

            Phone.Pick("fsse_supply_recycler", 1);

            Assert.Equal("reportNoLightFragment", Phone.Screen);
            // The pick replaces the stored main supply, and exactly one stays.
            Assert.Equal("3001002", Assert.Single(DataManager.RealmInstance.All<SupplyPrincipal>()).CodigoSuministro);
            Phone.Tap("btnMessageDialogConfirm");
            Assert.Equal("Av Brasil, 3001002", Text("addressTextView"));
            Assert.Equal("Instalação: 3001002", Text("clientTextView"));
        }

        [Fact]
        public void ASingleSupplyIsPickedAtOnceExceptWhereTheListIsToBeSeen()
        {
            EmptyPhone();
            // A guest with one supply skips the list; SELECT_SUPPLY keeps it even for one.
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_REPORT_NO_LIGHT"), ("CLIENT_ID", "98765432100"));
            Assert.Equal("reportNoLightFragment", Phone.Screen);
            Assert.Equal("Instalação: 3002001", Text("clientTextView"));

            SignedIn("3001001");
            Start("SuppliesFragment", ("ORIGIN", "SELECT_SUPPLY"));
            Assert.Equal("fragmentSelectSupplies", Phone.Screen);
            Assert.Equal("Instalação: 3001001", Text("sms_number_tv"));
        }

        [Fact]
        public void TheCardRunsItsActionOncePerTapHoweverOftenItIsShown()
        {
            SignedIn("3001001", "3001002");
            var card = new PrincipalSupplyComponent(new Android.Content.Context());
            int taps = 0;
            // Showing the card twice must not register the action twice; one tap counts once.
            card.OnClick(() => taps++);
            card.ShowSupplyInfo();
            card.ShowSupplyInfo();

            card.FindViewById<View>(Resource.Id.containerView).PerformClick();

            Assert.Equal(1, taps);
        }

        [Fact]
        public void ARecycledRowDropsTheTitleOfTheSupplyItShowedBefore()
        {
            EmptyPhone();
            File.WriteAllText(Path.Combine(Storage.Dir, "preferences.json"), "{\"3001002\": \"Casa da praia\"}");
            var adapter = new SupplyAdapter(null) { Items = new List<ListaSuministro> { new() { CodigoSuministro = "3001002" }, new() { CodigoSuministro = "3001001" } } };
            var row = adapter.OnCreateViewHolder(new FrameLayout(new Android.Content.Context()), 0);

            // The row is bound first to a titled supply and then to one without a title, which
            // must clear the title.
            adapter.OnBindViewHolder(row, 0);
            adapter.OnBindViewHolder(row, 1);

            Assert.Equal("", row.ItemView.FindViewById<TextView>(Resource.Id.sms_supply_address_titulo_tv).Text);
        }

        [Fact]
        public void NoSuppliesShowsTheFailState()
        {
            EmptyPhone();
            // A document with no supplies gets the server's 404, and a signed-out MY_EVVANIX has
            // none; both show the fail state.
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_PAYMENT"), ("CLIENT_ID", "111.444.777-35"));
            Assert.Equal("Não foi possível carregar. Tente mais tarde.", Text("view_state_fail_message"));

            EmptyPhone();
            Start("SuppliesFragment", ("ORIGIN", "MY_EVVANIX"));
            Assert.Equal("Não foi possível carregar. Tente mais tarde.", Text("view_state_fail_message"));
        }

        [Fact]
        public void ACompanyDocumentSignsUpOnTheWeb()
        {
            EmptyPhone();
            // A company-number document is sent to web sign-up, which shows up on the console.
            var printed = Printed(() => Start("SuppliesFragment", ("ORIGIN", "SEARCH_SUPPLY"), ("CLIENT_ID", "11222333000181")));

            Assert.Equal("fragmentSelectSupplies", Phone.Screen);
            Assert.StartsWith("browser: https://www.utility-portal.example/pt/servico/cadastre-se.html", printed);
        }
    }
}

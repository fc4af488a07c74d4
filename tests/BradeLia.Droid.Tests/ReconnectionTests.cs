using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class ReconnectionTests
    {
        static void Send()
        {
            Phone.Type("reconnection_reference_point", "Portão verde");
            Phone.Tap("reconnection_send_button");
        }

        [Fact]
        public void ACutSupplyIsReconnectedOnceAndThenFoundInProgress()
        {
            SignedIn("3001001");
            // With a single supply the list is skipped and the form opens at once.
            Start("SuppliesFragment", ("ORIGIN", "RECONNECTION"));
            Assert.Equal("reconnectionFragment", Phone.Screen);

            Send();

            Assert.Equal("Religação solicitada", Text("finish_process_title"));
            Assert.Matches("Protocolo: \\d+", Phone.Render());
            // The second send finds the open reconnection case, so the server answers 1 and no
            // protocol is shown.
            Start("ReconnectionFragment");
            Send();
            Assert.Equal("Religação em andamento", Text("finish_process_title"));
            Assert.DoesNotContain("Protocolo", Phone.Render());
        }

        [Fact]
        public void TheSupplysStateDecidesBeforeAnyRequest()
        {
            // 3001002 is connected, so the screen decides from its state without sending; 3999999
            // is unknown and the form never loads.
            SignedIn("3001002");
            Start("ReconnectionFragment");
            Assert.Equal("Instalação ligada", Text("finish_process_title"));

            SignedIn("3999999");
            Start("ReconnectionFragment");
            Assert.Equal("Não foi possível carregar. Tente mais tarde.", Text("view_state_fail_message"));
            Assert.DoesNotContain("reconnection_form", Phone.Render());
        }

        [Fact]
        public void ARequestTheServiceCannotTakeShowsAMessage()
        {
            SignedIn("3001001");
            Start("ReconnectionFragment");
            // The form was loaded for 3001001; after the session changes, the send goes out for a
            // supply the server does not know.
            SignedIn("3999999");

            Send();

            Assert.Equal("Não foi possível pedir a religação agora. Tente mais tarde.", Text("tvMessageDialogTitle"));
        }
    }
}

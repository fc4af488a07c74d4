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
            Start("SuppliesFragment", ("ORIGIN", "PUBLIC_PAYMENT"), ("CLIENT_ID", "123.456.789-09"));
            Assert.Contains("[1]", Phone.Render());
            Assert.DoesNotContain("[2]", Phone.Render());

            Phone.Pick("fsse_supply_recycler", 1);

            Assert.Equal("paymentSummaryFragment", Phone.Screen);
            Assert.Equal("3001002", Phone.Arguments.GetString("SUPPLY_NUMBER"));
            Assert.Equal("123.456.789-09", Phone.Arguments.GetString("CLIENT_ID"));
        }
    }
}

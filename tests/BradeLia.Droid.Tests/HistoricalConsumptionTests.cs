using Android.Views;
using Android.Widget;
using BradeLia.Droid.Modules.PrivateZone.HistoricalConsumption.Adapter;
using Data.models.Response.Consumption.Retrieve;
using StandIn;
using Xunit;
using static BradeLia.Droid.Tests.Device;

namespace BradeLia.Droid.Tests
{
    [Collection("phone")]
    public class HistoricalConsumptionTests
    {
        [Fact]
        public void TheMainSupplysHistoryFollowsTheSupplyPickedFromTheCard()
        {
            SignedIn("3001001", "3001002");
            Start("HistoricalConsumptionFragment");
            // Rows render with their index in brackets; the first supply's history reaches index
            // 11, the second's never reaches 3.
            Assert.Contains("[11]", Phone.Render());
            Assert.Equal("12/25", Text("historica_item_referencia"));

            Phone.Tap("containerView");
            Phone.Pick("fsse_supply_recycler", 1);

            Assert.Equal("historicalConsumptionFragment", Phone.Screen);
            Assert.Equal("Instalação: 3001002", Text("clientTextView"));
            Assert.DoesNotContain("[3]", Phone.Render());
            Assert.Equal("150,25", Text("historica_monthly_invoice_consumption_textview"));
        }

        [Fact]
        public void ARowShowsTheMonthTheRoundedReadingAndTheConsumptionOrDashes()
        {
            var row = LayoutInflater.From(new Android.Content.Context()).Inflate(Resource.Layout.item_historical_consumption, null, false);
            var holder = new HistoricalConsumptionViewHolder(row);
            string[] Shown() => new[] { Resource.Id.historica_item_faturamento_data_termino, Resource.Id.historica_item_leitura, Resource.Id.historica_item_referencia, Resource.Id.historica_monthly_invoice_consumption_textview }
                .Select(id => row.FindViewById<TextView>(id).Text).ToArray();

            // "05/04/2026" shows as "05/04", Mes 3 of 2026 as "03/26", and "1234,5" as "1.234,50"
            // in the Brazilian number format.
            holder.bind(new GetHistoricalConsumptionsListaBR_RIO { FechaLectura = "05/04/2026", LecturaActual = "1234,5", Mes = "3", Anio = "2026", ConsumoEnergia = "1234,5" });
            Assert.Equal(new[] { "05/04", "1234", "03/26", "1.234,50" }, Shown());

            // An empty month gives an empty reference, and missing values give dashes.
            holder.bind(new GetHistoricalConsumptionsListaBR_RIO { Mes = "", Anio = "2026" });
            Assert.Equal(new[] { "-", "-", "", "-" }, Shown());
        }
    }
}

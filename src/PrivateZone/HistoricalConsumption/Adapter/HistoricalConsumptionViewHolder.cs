/*
 * Fills one row of the historical consumption list from a GetHistoricalConsumptionsListaBR_RIO
 * entry: reading date, meter reading, reference month and energy consumption, with "-" standing in
 * for missing values. The constructor looks up the four text views once, and bind, called for each
 * row, only sets their text.
 */
using System;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Response.Consumption.Retrieve;
using BradeLia.Droid.Modules.Utils;

namespace BradeLia.Droid.Modules.PrivateZone.HistoricalConsumption.Adapter
{
    public class HistoricalConsumptionViewHolder : RecyclerView.ViewHolder
    {
        #region - Instance Variables -

        private TextView referenceDateTextView;
        private TextView readingTextView;
        private TextView referenceTextView;
        private TextView consumptionTextView;
        #endregion

        #region - Constructors -

        public HistoricalConsumptionViewHolder(View itemView) : base(itemView)
        {
            referenceDateTextView = itemView.FindViewById<TextView>(Resource.Id.historica_item_faturamento_data_termino);
            readingTextView = itemView.FindViewById<TextView>(Resource.Id.historica_item_leitura);
            referenceTextView = itemView.FindViewById<TextView>(Resource.Id.historica_item_referencia);
            consumptionTextView = itemView.FindViewById<TextView>(Resource.Id.historica_monthly_invoice_consumption_textview);
        }
        #endregion

        #region - Public Methods -
        public void bind(GetHistoricalConsumptionsListaBR_RIO consumption)
        {

            // Shows the first five characters of the reading date; a null date shows "-".
            referenceDateTextView.Text = consumption.FechaLectura?.Substring(0, 5) ?? "-";

            if (consumption.LecturaActual == null)
            {
                readingTextView.Text = "-";
            }
            else
            {
                // StringWithPoint is applied before parsing with the invariant culture, where the
                // point is the decimal separator. Decimal Math.Round rounds halves to even, so
                // 12.5 shows 12 and 13.5 shows 14.
                var reading = decimal.Parse(NumberFormat.StringWithPoint(consumption.LecturaActual), CultureInfo.InvariantCulture);
                var roundedReading = Math.Round(reading);

                readingTextView.Text = roundedReading.ToString();
            }
            referenceTextView.Text = GetReference(consumption.Mes, consumption.Anio); 
            // Only an empty string shows "-"; any other value goes through FormattedAmount.
            consumptionTextView.Text = consumption.ConsumoEnergia != "" ? ValidationUtility.FormattedAmount(consumption.ConsumoEnergia) : "-";
        }
        #endregion

        #region - Private Methods  -

        /// <summary>
        /// Pads a one-digit numeric month to two digits, so "3" becomes "03/" plus anio before
        /// StringDateShortYear formats it, and dashes in the result become slashes; "10" or "03"
        /// pass unchanged. A month that does not parse as an integer gives an empty reference.
        /// </summary>
        private string  GetReference(string month, string anio)
        {
                if (int.TryParse(month, out var monthNumber))
                {
                    if (monthNumber < 10 && month.Length == 1)
                    {
                        month = "0" + month;
                    }
                    return ValidationUtility.StringDateShortYear(month + "/" + anio).Replace("-", "/");

                }
                else
                {
                    return String.Empty;
                }
        }

        #endregion
    }
}

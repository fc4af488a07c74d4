/*
 * RecyclerView adapter for monthly consumption records. The fragment hands over the list through
 * Items, which redraws every row. Each row is a HistoricalConsumptionViewHolder inflated from
 * item_historical_consumption and bound to the record at its position.
 */
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Data.models.Response.Consumption.Retrieve;

namespace BradeLia.Droid.Modules.PrivateZone.HistoricalConsumption.Adapter
{
    /// <summary>
    /// One row a month of the consumption history.
    /// </summary>
    public class HistoricalConsumptionAdapter : RecyclerView.Adapter
    {
        private List<GetHistoricalConsumptionsListaBR_RIO> items;

        public List<GetHistoricalConsumptionsListaBR_RIO> Items
        {
            set { items = value; NotifyDataSetChanged(); }
        }

        /// <summary>
        /// Zero rows until Items is first set, so the adapter can be attached empty before any data
        /// arrives.
        /// </summary>
        public override int ItemCount => items?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_historical_consumption, parent, false);
            return new HistoricalConsumptionViewHolder(view);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((HistoricalConsumptionViewHolder)holder).bind(items[position]);
        }
    }
}

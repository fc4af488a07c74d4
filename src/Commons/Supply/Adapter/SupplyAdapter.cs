/*
 * Shows a list of ListaSuministro records in a RecyclerView, one item_select_supply row per
 * supply, and reports the supply of a tapped row through the ItemOnClick event. Setting Items
 * replaces the list and redraws every row. Each view holder is created with the adapter's
 * OnClickItem callback and keeps the supply it was last bound to, so a tap on a recycled row
 * reports the row's current supply and not the one it was created for.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Data.models.Home;
using BradeLia.Droid.Modules.Commons.Supply.IView;
using BradeLia.Droid.Modules.Utils;
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Essentials;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using Android.Widget;

namespace BradeLia.Droid.Modules.Commons.Supply.Adapter
{
    public class SupplyAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Stays null until Items is set, and ItemCount then reports 0, so the list shows no rows
        /// before the first assignment.
        /// </summary>
        private List<ListaSuministro> items;
        private readonly ISuppliesFragmentView parent;
        public event EventHandler<ListaSuministro> ItemOnClick;
        Context context;

        public SupplyAdapter(ISuppliesFragmentView parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Write-only. Assigning keeps the caller's list reference and calls NotifyDataSetChanged
        /// so every row is rebound. Later changes to that same list only appear after another
        /// assignment.
        /// </summary>
        public List<ListaSuministro> Items
        {
            set { items = value; NotifyDataSetChanged(); }
        }

        public override int ItemCount => items?.Count ?? 0;

        /// <summary>
        /// Every row uses the same layout whatever viewType is. The holder gets OnClickItem, so
        /// taps come back through this adapter to the ItemOnClick subscribers.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_select_supply, parent, false);

            return new SupplyViewHolder(view, OnClickItem);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // RecyclerView only asks for positions in 0..ItemCount-1, so items is non-null
            // whenever rows exist.
            var item = items[position];

            // The cast matches because OnCreateViewHolder only creates SupplyViewHolder instances.
            var viewHolder = holder as SupplyViewHolder;
            viewHolder.Bind(item);
            viewHolder.Index = position;
        }

        /// <summary>
        /// Forwards the holder's tapped supply to the ItemOnClick subscribers, with the adapter as
        /// sender.
        /// </summary>
        void OnClickItem(ListaSuministro supply)
        {
            ItemOnClick(this, supply);
        }

        /// <summary>
        /// Finds the row's views once, when the holder is created. It also keeps the supply from
        /// the latest Bind so the click handler can report it.
        /// </summary>
        internal class SupplyViewHolder : RecyclerView.ViewHolder
        {

            public ConstraintLayout container;
            private Action<ListaSuministro> actionOnClick;
            private View _view;
            private TextView supplyAddressTextViewTitulo;
            private ListaSuministro boundItem;

            public int Index { get; internal set; }

            public TextView supplyAddressTextView { get; internal set; }
            public TextView supplyClientNumberTextView { get; internal set; }

            public SupplyViewHolder(View view, Action<ListaSuministro> actionOnClick) : base(view)
            {
                this._view = view;
                supplyAddressTextView = view.FindViewById<TextView>(Resource.Id.sms_supply_address_tv);
                supplyClientNumberTextView = view.FindViewById<TextView>(Resource.Id.sms_number_tv);
                container = view.FindViewById<ConstraintLayout>(Resource.Id.sms_container_cl);
                // The lambda reads boundItem and actionOnClick when the tap happens, not when the
                // holder is created. It therefore reports whichever supply Bind set last.
                // actionOnClick is assigned two lines later, which is still before any tap can
                // occur.
                container.Click += (sender, e) => this.actionOnClick(boundItem);
                view.Clickable = true;
                this.actionOnClick = actionOnClick;
                supplyAddressTextViewTitulo = view.FindViewById<TextView>(Resource.Id.sms_supply_address_titulo_tv);
            }

            public void Bind(ListaSuministro item)
            {
                var key = item.CodigoSuministro;
                // A saved preference under the supply number gives the row's title. Without one,
                // the title is emptied, so a recycled holder drops the last item's title.
                if (Preferences.ContainsKey(key))
                {
                    supplyAddressTextViewTitulo.Text = Preferences.Get(key, "");
                }
                else
                {
                    supplyAddressTextViewTitulo.Text = "";
                }
                // The address goes through StringFormat.SetFormatText. The client number line is a
                // string resource filled with CodigoSuministro.
                supplyAddressTextView.Text = StringFormat.SetFormatText(item.Direccion);
                supplyClientNumberTextView.Text = Xamarin.Essentials.Platform.AppContext.GetString(Resource.String.smart_client_client_number, item.CodigoSuministro);
                boundItem = item;
            }
        }
    }
}

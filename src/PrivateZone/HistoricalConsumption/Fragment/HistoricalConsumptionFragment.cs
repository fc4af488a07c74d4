/*
 * Shows the consumption history of the supply stored as SupplyPrincipal. OnViewCreated sets up the
 * toolbar, the supply card and an empty adapter, then calls LoadHistory. LoadHistory reads the
 * stored supply from Realm, asks the supply facade for its history, and gives the list to the
 * adapter, switching the view state to success or fail. Tapping the card opens the supply picker
 * with the SELECT_SUPPLY origin.
 */
using System.Linq;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Bussines.Base;
using Bussines.Facade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Consumption.Retrieve;
using BradeLia.Droid.Modules.Commons.CustomToolbar;
using BradeLia.Droid.Modules.Commons.Supply.Component;
using BradeLia.Droid.Modules.Commons.ViewStateComponent;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PrivateZone.HistoricalConsumption.Adapter;

namespace BradeLia.Droid.Modules.PrivateZone.HistoricalConsumption.Fragment
{
    /// <summary>
    /// The main supply's consumption history. Tapping the supply's card, with more than one supply
    /// stored, picks another main supply, and the history comes back for it.
    /// </summary>
    public class HistoricalConsumptionFragment : BaseFragment
    {
        #region - Instance Variables -

        private CustomToolbar customToolbar;
        private PrincipalSupplyComponent principalSupplyComponent;
        private ViewStateComponent viewStateComponent;
        private RecyclerView historyRecyclerView;
        private HistoricalConsumptionAdapter adapter;

        #endregion

        #region - Override Methods -
        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_historical_consumption;
        }

        public override void FindViews(View view)
        {
            customToolbar = view.FindViewById<CustomToolbar>(Resource.Id.historical_consumption_toolbar);
            principalSupplyComponent = view.FindViewById<PrincipalSupplyComponent>(Resource.Id.historical_consumption_supply);
            viewStateComponent = view.FindViewById<ViewStateComponent>(Resource.Id.historical_consumption_view_state_component);
            historyRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.historical_consumption_recycler);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            SetNavController(view);
            customToolbar.SetTitle(GetString(Resource.String.historical_consumption_title));

            principalSupplyComponent.OnClick(NavigateToSelectSupply);
            principalSupplyComponent.ShowSupplyInfo();

            // Attached empty: ItemCount is 0 until LoadHistory sets Items, so the list can be
            // shown before the call returns.
            adapter = new HistoricalConsumptionAdapter();
            historyRecyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            historyRecyclerView.SetAdapter(adapter);

            LoadHistory();
        }
        #endregion

        #region - Private Methods -
        /// <summary>
        /// The await captures the UI context, so after the call the adapter and the view state are
        /// updated on the thread that started the load.
        /// </summary>
        private async void LoadHistory()
        {
            // Takes the first stored SupplyPrincipal. With none stored there is nothing to query,
            // so the fail state shows and no call is made.
            var supply = DataManager.RealmInstance.All<SupplyPrincipal>().FirstOrDefault();
            if (supply == null)
            {
                viewStateComponent.ShowFailState();
                return;
            }

            var response = await BusinessBase<SupplyBusinessFacade>.Instance.HistoricalConsumption(supply.CodigoSuministro);
            // Any missing link (a null ResponseBody, a body of another type, a null Body or a null
            // Lista) gives null. An empty list is not null, so it reaches the adapter as zero
            // rows.
            var history = (response.ResponseBody as GetHistoricalConsumptionsResponseBR_RIO)?.Body?.Lista;
            if (history == null)
            {
                viewStateComponent.ShowFailState();
                return;
            }

            // Setting Items redraws the rows first; then the success state restores any content
            // that an earlier fail state hid.
            adapter.Items = history;
            viewStateComponent.ShowSuccessState();
        }

        /// <summary>
        /// The picker's SELECT_SUPPLY origin assigns the new main supply and comes back up here.
        /// </summary>
        private void NavigateToSelectSupply()
        {
            var extras = new Bundle();
            extras.PutString("ORIGIN", "SELECT_SUPPLY");
            Navigate(Resource.Id.action_historicalConsumption_to_selectSupply).SetExtra(extras).Execute();
        }
        #endregion
    }
}

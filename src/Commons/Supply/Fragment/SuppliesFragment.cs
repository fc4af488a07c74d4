/*
 * A fragment that lists supplies, lets one be chosen, then navigates to the screen the caller
 * asked for. The ORIGIN argument decides whether the flow is public (supplies fetched for
 * CLIENT_ID) or private (local supplies, after waiting for home validation). It also decides
 * whether a single supply is picked automatically, what the toolbar says, and which navigation
 * runs afterwards. The presenter answers through ISuppliesFragmentView: ShowSuppliesList fills the
 * adapter, SetSelectedSupply records a choice, and OnSupplySelectedCallBack runs the stored
 * action. A tapped row takes the same path as an automatic pick, but with isOneSupply false.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Common.functions;
using Data.models.Home;
using BradeLia.Droid.Modules.Commons.CustomToolbar;
using BradeLia.Droid.Modules.Commons.Supply.Adapter;
using BradeLia.Droid.Modules.Commons.Supply.IView;
using BradeLia.Droid.Modules.Commons.Supply.Presenter;
using BradeLia.Droid.Modules.Commons.ViewStateComponent;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.Utils;
using Java.Lang;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace BradeLia.Droid.Modules.Commons.Supply.Fragment
{
    public class SuppliesFragment: BaseFragment, ISuppliesFragmentView
    {
        /// <summary>
        /// GetExtras replaces this empty bundle with the incoming Arguments. From then on, the
        /// navigation methods add their extras to that Arguments bundle and pass it on.
        /// </summary>
        Bundle bundle = new Bundle();

        private CustomToolbar.CustomToolbar customToolbar;
        private SuppliesPresenter suppliesPresenter;

        private RecyclerView suppliesContainerRecyclerView;
        private SupplyAdapter supplyAdapter;

        private string origin;
        private string clientID;
        /// <summary>
        /// Chosen once per ORIGIN in ConfigureComponentParameters and run after a supply has been
        /// selected.
        /// </summary>
        private Action actionOnClick;

        private TextView subtitleTextView;
        private bool isPublic = false;
        private string supplyNumber;
        private ListaSuministro supplySelected;
        /// <summary>
        /// True only when the presenter picked the sole supply automatically. Most navigation
        /// methods then give a pop-up-to destination, and that destination is kept (false).
        /// </summary>
        private bool isOneSupply;
        private bool autoSelect;

        LoadingDialog loadingDialog;

        ViewStateComponent.ViewStateComponent viewStateComponent;

        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_select_supplies;
        }

        public override void FindViews(View view)
        {
            suppliesContainerRecyclerView = view?.FindViewById<RecyclerView>(Resource.Id.fsse_supply_recycler);
            subtitleTextView = view?.FindViewById<TextView>(Resource.Id.fsse_subtitle_tv);
            customToolbar = view?.FindViewById<CustomToolbar.CustomToolbar>(Resource.Id.ctb_toolbar);
            viewStateComponent = view?.FindViewById<ViewStateComponent.ViewStateComponent>(Resource.Id.fsse_vsc);
        }
        private void SetTitle(string title = "Title", string subtitle = "Subtitle")
        {
            subtitleTextView.Text = subtitle;
            customToolbar.SetTitle(title);
        }

        /// <summary>
        /// Order matters here. GetExtras must run before the isPublic check. The recycler and
        /// toolbar must also be configured before GetSupplies, because the presenter may answer at
        /// once with ShowSuppliesList or SetSelectedSupply, which use the adapter and
        /// actionOnClick.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Cleared on entry. The presenter sets it back to true once a private selection has
            // been stored as the principal supply.
            DataManager.LoadSupply = false;
            SetNavController(view);
            suppliesPresenter = new SuppliesPresenter(this);

            GetExtras();

            // Private flows read supplies from the local store, so they wait behind a loading
            // dialog until home validation finishes. Public flows skip this wait.
            if (!isPublic)
            {
                loadingDialog = new LoadingDialog(Activity);
                loadingDialog.ShowDialog();

                await ValidationSystemUtils.WaitValidationLoadHome();

                loadingDialog.HideDialog();
            }

            ConfigureRecyclerView();
            ConfigureComponentParameters();
            ShowBottomNav(false);

            // GetSupplies runs through the view-state component. ShowSuppliesList and ShowError
            // later switch that component to its success or fail state.
            viewStateComponent.ExecuteMethod(GetSupplies);

        }

        private void GetExtras()
        {
            bundle = Arguments;
            origin = Arguments?.GetString("ORIGIN");
            // Public origins have their supplies fetched by CLIENT_ID. Every other origin,
            // including a missing one (null), is treated as private.
            isPublic = origin == "PUBLIC_PAYMENT" || origin == "PUBLIC_REPORT_NO_LIGHT" || origin == "SEARCH_SUPPLY" || origin == "COMPLETION" || origin == "COMPLETIONCONSENTS";
            // MY_EVVANIX and SELECT_SUPPLY always show the list, even with one supply, so the
            // user can see and change it.
            autoSelect = origin != "MY_EVVANIX" && origin != "SELECT_SUPPLY";
        }

        private void GetSupplies()
        {
            if (isPublic)
            {
                // CLIENT_ID is read only in the public flow and kept in clientID for the
                // navigation methods that forward it.
                clientID = Arguments?.GetString("CLIENT_ID");
                suppliesPresenter.FindPublicSupplies(clientID, autoSelect);
            }
            else
            {
                suppliesPresenter.FindSupplies(autoSelect);
            }
        }

        /// <summary>
        /// The presenter calls this whenever it neither auto-selects nor reports an error. The list
        /// can therefore hold a single supply, or, in the public flow, none.
        /// </summary>
        public void ShowSuppliesList(List<ListaSuministro> suppliesList)
        {
            supplyAdapter.Items = suppliesList;
            suppliesContainerRecyclerView.Visibility = ViewStates.Visible;
            viewStateComponent.ShowSuccessState();
        }

        /// <summary>
        /// Each known ORIGIN sets the toolbar title, the subtitle under it and the action to run
        /// after selection. PRIVATE_PAYMENT and PUBLIC_PAYMENT share one case. Two cases make the
        /// toolbar visible instead of showing a back button. An unknown origin sets none of these.
        /// </summary>
        private void ConfigureComponentParameters()
        {
            switch (origin)
            {
                case "PUBLIC_REPORT_NO_LIGHT":
                    SetTitle(GetString(Resource.String.toolbar_select_supply), GetString(Resource.String.toolbar_select_supply_message));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToReportNoLight;
                    break;
                case "SELECT_SUPPLY":
                    SetTitle(GetString(Resource.String.toolbar_title_sc_cut), GetString(Resource.String.toolbar_select_supply_title));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateUp;
                    break;
                case "PRIVATE_DEADLINE_LACK_LIGHT_QUERY":
                    SetTitle(GetString(Resource.String.toolbar_title_deadlinelacklightquery), GetString(Resource.String.toolbar_deadlinelacklightquery_message));
                    customToolbar.Visibility = ViewStates.Visible;
                    actionOnClick = NavigateToDeadlineLackLightQuery;
                    break;
                case "MY_EVVANIX":
                    SetTitle(GetString(Resource.String.toolbar_title_sc_cut), GetString(Resource.String.toolbar_select_supply_title));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToResume;
                    break;
                case "PRIVATE_AUTOMATIC_DEBIT_REGISTRATION":
                    SetTitle(GetString(Resource.String.toolbar_title_automatic_debit), GetString(Resource.String.toolbar_automatic_debit_message));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToAutomaticDebitRegistration;
                    break;
                case "PRIVATE_PAYMENT":
                case "PUBLIC_PAYMENT":
                    SetTitle(GetString(Resource.String.toolbar_title_second_copy), GetString(Resource.String.toolbar_select_supply_title));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = () => NavigateToPayment();
                    break;
                case "MY_EVVANIX_PROTOCOL_QUERY":
                    SetTitle(GetString(Resource.String.sma_query_protocol), GetString(Resource.String.toolbar_selectsupplayMYENELWhereRequest));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToProtocolQuery;
                    break;
                case "RECONNECTION":
                    SetTitle(GetString(Resource.String.toolbar_title_reconnection), GetString(Resource.String.toolbar_reconexao_message));
                    customToolbar.Visibility = ViewStates.Visible;
                    actionOnClick = NavigateToReconnection;
                    break;
                case "DEBT_DIVISION":
                    SetTitle(GetString(Resource.String.toolbar_title_division), GetString(Resource.String.division_desc));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToDebtDivision;
                    break;
                case "PRIVATE_REPORT_NO_LIGHT":
                    SetTitle(GetString(Resource.String.toolbar_select_supply), GetString(Resource.String.toolbar_select_supply_message));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToReportNoLight;
                    break;
                case "SEARCH_SUPPLY":
                    SetTitle(GetString(Resource.String.toolbar_title_select_supply), GetString(Resource.String.toolbar_select_supply_title));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToRegister;
                    break;
                case "COMPLETION":
                    SetTitle(GetString(Resource.String.toolbar_title_select_supply), GetString(Resource.String.toolbar_select_supply_message));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToCompletion;
                    break;
                case "COMPLETIONCONSENTS":
                    SetTitle(GetString(Resource.String.toolbar_title_select_supply), GetString(Resource.String.toolbar_select_supply_message));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToCompletionConsent;
                    break;
                case "MY_DATA":
                    SetTitle(GetString(Resource.String.tv_smc_my_info), GetString(Resource.String.home_section_business_data));
                    customToolbar.ShowBackButton(true);
                    actionOnClick = NavigateToMyData;
                    break;
            }
        }

        /// <summary>
        /// Decides on length alone: more than 11 characters counts as a CNPJ. For example, 14
        /// characters gives true and 11 gives false.
        /// </summary>
        private bool IsCNPJ(string documentNumber)
        {
            return documentNumber.Length > 11;
        }

        private void ConfigureRecyclerView()
        {
            var layoutManager = new LinearLayoutManager(Context);
            suppliesContainerRecyclerView.SetLayoutManager(layoutManager);
            SetSuppliesRecyclerViewAdapter();
        }

        private void SetSuppliesRecyclerViewAdapter()
        {
            supplyAdapter = new SupplyAdapter(this);
            // Row taps reach OnClickOnListItem through the adapter's event.
            supplyAdapter.ItemOnClick += OnClickOnListItem;
            suppliesContainerRecyclerView.SetAdapter(supplyAdapter);
        }

        /// <summary>
        /// A manual pick always passes isOneSupply false, so the navigation methods below do not
        /// pop the back stack. Picks from SELECT_SUPPLY also reset DataManager.RefreshResume to
        /// DateTime.MinValue first.
        /// </summary>
        public void OnClickOnListItem(object sender, ListaSuministro supply)
        {
            if (origin.Equals("SELECT_SUPPLY"))
            {
                DataManager.RefreshResume = DateTime.MinValue;
            }
            SetSelectedSupply(supply, false);
        }

        /// <summary>
        /// Stores the choice for the navigation methods. In private flows the presenter then saves
        /// it as the principal supply and calls OnSupplySelectedCallBack when done. In public flows
        /// the callback runs immediately.
        /// </summary>
        public void SetSelectedSupply(ListaSuministro supply, bool isOneSupply)
        {
            this.isOneSupply = isOneSupply;
            supplyNumber = supply.CodigoSuministro;
            this.supplySelected = supply;
            if (!isPublic)
            {
                suppliesPresenter.OnSupplySelected(supply);
            }
            else
            {
                OnSupplySelectedCallBack();
            }
        }

        public void OnSupplySelectedCallBack()
        {
            // Runs the action chosen for ORIGIN in ConfigureComponentParameters.
            actionOnClick();
        }

        /// <summary>
        /// Used by MY_EVVANIX. It passes no extras and never sets a pop-up-to destination.
        /// </summary>
        private void NavigateToResume()
        {
            Navigate(Resource.Id.action_successSelectSupply_to_summary)
                .SetAnimation(NavigationAnims.AnimType.DEFAULT)
                .Execute();
        }

        /// <summary>
        /// ORIGIN always goes into the shared bundle. After an automatic single-supply pick, the
        /// public flow pops to paymentSecondViaFragment and the private flow to nav_searchsupply.
        /// </summary>
        public void NavigateToPayment()
        {
            bundle.PutString("ORIGIN", origin);
            var nav = Navigate(Resource.Id.action_successfulselectsupply_paymentsummaryfragment)
                .SetExtra(bundle);

            if (isPublic)
            {
                bundle.PutString("SUPPLY_NUMBER", this.supplySelected.CodigoSuministro);
                bundle.PutString("CLIENT_ID", clientID);
                if (isOneSupply)
                {
                    nav.SetPopUpTo(Resource.Id.paymentSecondViaFragment, false);
                }
            }
            else
            {
                if (isOneSupply)
                {
                    nav.SetPopUpTo(Resource.Id.nav_searchsupply, false);
                }
            }

            nav.Execute();
        }

        public void NavigateToReportNoLight()
        {
            bundle.PutString("ORIGIN", origin);
            // Both report screens receive ORIGIN and the whole selected supply serialized as JSON
            // under SUPPLY_OBJ.
            bundle.PutString("SUPPLY_OBJ", JsonConvert.SerializeObject(this.supplySelected));
            NavigationClass nav;
            // The public and private flows use different destination actions. After an automatic
            // single-supply pick, the public flow pops to paymentSecondViaFragment and the private
            // flow to nav_home.
            if (isPublic)
            {
                bundle.PutString("SUPPLY_NUMBER", this.supplySelected.CodigoSuministro);
                bundle.PutString("CLIENT_ID", clientID);
                nav = Navigate(Resource.Id.action_successfulselectSupplytopublicreportnolight).SetExtra(bundle).SetAnimation(NavigationAnims.AnimType.DEFAULT);
                if (isOneSupply)
                {
                    nav.SetPopUpTo(Resource.Id.paymentSecondViaFragment, false);
                }
            }
            else
            {
                nav = Navigate(Resource.Id.action_successfulselectSupplytoreportnolight).SetExtra(bundle).SetAnimation(NavigationAnims.AnimType.DEFAULT);
                if (isOneSupply)
                {
                    nav.SetPopUpTo(Resource.Id.nav_home, false);
                }
            }

            nav.Execute();
        }

        /// <summary>
        /// Like the reconnection, protocol and debt-division methods below, it sends no extras. It
        /// only sets a pop-up-to destination, which is kept, when the supply was picked
        /// automatically.
        /// </summary>
        private void NavigateToDeadlineLackLightQuery()
        {
            var nav = Navigate(Resource.Id.action_successselectsupply_to_deadlinelacklightquery).SetAnimation(NavigationAnims.AnimType.DEFAULT);
            if (isOneSupply)
            {
                nav.SetPopUpTo(Resource.Id.nav_home, false);
            }
            nav.Execute();
        }

        private void NavigateToAutomaticDebitRegistration()
        {
            // A stored AUTOMATIC_DEBIT_SHOW_INFO preference, false when absent, selects the
            // subscription confirmation action instead of the registration action. In both cases
            // the pop-up-to target is this selection screen with inclusive set to true.
            bool showInfo = Xamarin.Essentials.Preferences.Get("AUTOMATIC_DEBIT_SHOW_INFO", false);
            var actionId = showInfo ? Resource.Id.action_subscription_confirmation : Resource.Id.action_success_select_to_automatic_debit_registration;

            Navigate(actionId)
                .SetAnimation(NavigationAnims.AnimType.DEFAULT)
                .SetPopUpTo(Resource.Id.fragmentSelectSupplies, true)
                .Execute();
        }

        private void NavigateToReconnection()
        {
            var nav = Navigate(Resource.Id.action_successselectsupply_to_onDemandFlow).SetAnimation(NavigationAnims.AnimType.DEFAULT);
            if (isOneSupply)
            {
                nav.SetPopUpTo(Resource.Id.nav_home, false);
            }
            nav.Execute();
        }

        private void NavigateToProtocolQuery()
        {
            var nav = Navigate(Resource.Id.action_success_select_to_request_protocol).SetAnimation(NavigationAnims.AnimType.DEFAULT);
            if (isOneSupply)
            {
                nav.SetPopUpTo(Resource.Id.fragProtocolHistory, false);
            }
            nav.Execute();
        }

        private void NavigateToDebtDivision()
        {
            var nav = Navigate(Resource.Id.action_successSelectSupply_to_signedState).SetAnimation(NavigationAnims.AnimType.DEFAULT);
            if (isOneSupply)
            {
                nav.SetPopUpTo(Resource.Id.nav_searchsupply, false);
            }
            nav.Execute();
        }

        private void NavigateToRegister()
        {
            // A CNPJ opens an external registration page in the browser. Other numbers continue in
            // the app to the completion graph.
            if (IsCNPJ(clientID))
            {
                BrowserUtils.OpenBrowser(Xamarin.Essentials.Platform.CurrentActivity, "https://www.utility-portal.example/pt/servico/cadastre-se.html?agios=true");
            }
            else
            {
                // VALUE and SUPPLYNUM carry the client id and the supply code. USER, PHONE,
                // SURNAME and EMAIL are copied over from the incoming arguments.
                bundle.PutString("VALUE", clientID);
                bundle.PutString("SUPPLYNUM", this.supplySelected.CodigoSuministro);
                bundle.PutString("USER", Arguments.GetString("USER"));
                bundle.PutString("PHONE", Arguments.GetString("PHONE"));
                bundle.PutString("SURNAME", Arguments.GetString("SURNAME"));
                bundle.PutString("EMAIL", Arguments.GetString("EMAIL"));

                Navigate(Resource.Id.CompletionNavGraphFragment)
                    .SetAnimation(NavigationAnims.AnimType.FROM_LOAD_PAGE)
                    .SetExtra(bundle)
                    .Execute();
            }
        }

        /// <summary>
        /// The presenter calls this when no supplies are found or the lookup fails.
        /// </summary>
        public void ShowError()
        {
            this.viewStateComponent.ShowFailState();
        }

        /// <summary>
        /// Reached through the presenter's ShowSslExceptionAlert.
        /// </summary>
        public void NavigateToSslAlert()
        {
            NavigateToSslException(-1);
        }

        /// <summary>
        /// Uses supplyNumber, which SetSelectedSupply sets together with supplySelected, so both
        /// refer to the same supply.
        /// </summary>
        private void NavigateToCompletion()
        {
            bundle.PutString("VALUE", clientID);
            bundle.PutString("SUPPLYNUM", this.supplyNumber);

            Navigate(Resource.Id.containerCompletionFragment)
                .SetAnimation(NavigationAnims.AnimType.DEFAULT)
                .SetExtra(bundle)
                .Execute();
        }

        /// <summary>
        /// Same extras as NavigateToCompletion, but sent to the consent container.
        /// </summary>
        private void NavigateToCompletionConsent()
        {
            bundle.PutString("VALUE", clientID);
            bundle.PutString("SUPPLYNUM", this.supplyNumber);

            Navigate(Resource.Id.containerCompletionConsentFragment)
                .SetAnimation(NavigationAnims.AnimType.DEFAULT)
                .SetExtra(bundle)
                .Execute();
        }

        private void NavigateToMyData()
        {
            // Both flags are forwarded to the My Data screen. Bundle.GetBoolean returns false for
            // a key that was never passed.
            bundle.PutBoolean("OPEN_CONSENT_TERMS", (bool)Arguments?.GetBoolean("OPEN_CONSENT_TERMS"));
            bundle.PutBoolean("OPEN_CONTACT_DATA", (bool)Arguments?.GetBoolean("OPEN_CONTACT_DATA"));

            Navigate(Resource.Id.action_succes_select_supplies_to_myData)
                .SetAnimation(NavigationAnims.AnimType.DEFAULT)
                .SetExtra(bundle)
                .SetPopUpTo(Resource.Id.fragmentSelectSupplies, true)
                .Execute();
        }
    }
}

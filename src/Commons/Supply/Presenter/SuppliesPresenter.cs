/*
 * Loads supplies for SuppliesFragment and chooses between an error, an automatic pick of the only
 * supply, or showing the list. Private lookups read every ListaSuministro from the local Realm
 * store. Public lookups strip dots, dashes and slashes from the document number, call the supply
 * service and drop entries whose supply code repeats. OnSupplySelected replaces the stored
 * principal supply with the chosen one before telling the view to navigate. OnDestroy clears the
 * view, and every callback uses ?., so replies that arrive afterwards are dropped.
 */
using Bussines.Base;
using Bussines.Facade;
using Bussines.Facade.SupplyPrincipalFacade;
using Common.functions;
using Data.models.Home;
using Data.models.Response.Supply.Retrive;
using Data.services.Result;
using BradeLia.Droid.Modules.Commons.Supply.IView;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.SSLExceptionManager;
using System.Collections.Generic;
using System.Linq;

namespace BradeLia.Droid.Modules.Commons.Supply.Presenter
{
    public class SuppliesPresenter : BasePresenter
    {
        private ISuppliesFragmentView view;

        public SuppliesPresenter(ISuppliesFragmentView suppliesView) 
        {
            view = suppliesView;
        }

        public override void OnDestroy()
        {
            view = null;
        }

        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }

        /// <summary>
        /// Set while OnSupplySelected is storing a choice, so a second call made in the meantime
        /// returns without doing anything.
        /// </summary>
        bool supplySelected;

        public void FindSupplies(bool autoSelect)
        {
            var listSupplies = DataManager.RealmInstance.All<ListaSuministro>().ToList();

            // Zero supplies is an error. Exactly one with autoSelect is chosen at once with
            // isOneSupply true. Anything else, including one supply with autoSelect off, is shown
            // as a list.
            if (listSupplies.Count == 0)
            {
                view?.ShowError();
            }
            else if (listSupplies.Count == 1 & autoSelect)
            {
                view?.SetSelectedSupply(listSupplies.FirstOrDefault(), true);
            }
            else
            {
                view?.ShowSuppliesList(listSupplies);
            }
        }

        public async void FindPublicSupplies(string documentNumber, bool autoSelect)
        {
            // For example "123.456.789-01" becomes "12345678901".
            var trimedDoc = documentNumber
                .Replace(".", "")
                .Replace("-", "")
                .Replace("/", "");

            ServiceResponse serviceResponse = await BusinessBase<SupplyBusinessFacade>.Instance.Supply(trimedDoc);

            // A true result ends the lookup here, with no list and no error shown.
            var shouldStopProcess = SSLExceptionManagerCore.RetrieveResponse(serviceResponse, this).Result;
            if (shouldStopProcess)
                return;

            if (serviceResponse.Success)
            {
                // A null body or list reaches HandleSuppliesDuplicate as null and is reported as
                // an error below. An empty list passes through and is shown as an empty list.
                List<ListaSuministro> listSupplies = HandleSuppliesDuplicate(((SuppliesResponse)serviceResponse.ResponseBody)?.Body?.ListaSuministro);

                if (listSupplies == null)
                {
                    view?.ShowError();
                }
                else if (listSupplies.Count == 1 & autoSelect)
                {
                    view?.SetSelectedSupply(listSupplies.FirstOrDefault(), true);
                }
                else
                {
                    view?.ShowSuppliesList(listSupplies);
                }
            }
            else
            {
                view?.ShowError();
            }
        }

        public async void OnSupplySelected(ListaSuministro supply)
        {
            if (supplySelected)
            {
                return;
            }

            supplySelected = true;

            // The old principal is deleted before the new one is assigned. LoadSupply is set only
            // after both finish, so the fragment navigates with the new principal already stored.
            await ValidationUtility.DeleteSupplyPrincipal();

            await BusinessBase<ValidationSupplyPrincipalBusinessFacade>.Instance.AssignSupplyPrincipal(supply.CodigoSuministro);

            DataManager.LoadSupply = true;
            view?.OnSupplySelectedCallBack();

            supplySelected = false;
        }

        /// <summary>
        /// Keeps the first entry for each CodigoSuministro, in first-seen order. For example, codes
        /// A, B, A yield the A at position 0, then B. Null or empty input is returned unchanged.
        /// </summary>
        private List<ListaSuministro> HandleSuppliesDuplicate(List<ListaSuministro> listSupplies)
        {
            if (listSupplies == null || listSupplies.Count == 0)
            {
                return listSupplies;
            }
            var filteredList = listSupplies.GroupBy(x => x.CodigoSuministro)
              .Select(x => x.FirstOrDefault())
              .ToList();

            return filteredList;
        }
    }
}

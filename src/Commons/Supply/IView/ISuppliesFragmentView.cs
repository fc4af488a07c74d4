/*
 * Callbacks for a screen that lists ListaSuministro supplies: it shows the list, receives a
 * selection, and reports errors or opens the SSL alert.
 */
using System.Collections.Generic;
using Data.models.Home;

namespace BradeLia.Droid.Modules.Commons.Supply.IView
{
    public interface ISuppliesFragmentView
    {
        void ShowSuppliesList(List<ListaSuministro> suppliesList);
        void SetSelectedSupply(ListaSuministro supply, bool isOneSupply);
        void OnSupplySelectedCallBack();
        void ShowError();
        void NavigateToSslAlert();
    }
}

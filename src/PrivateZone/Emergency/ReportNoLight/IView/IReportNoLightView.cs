/*
 * Contract for a no-light report screen: getters hand over the form's values as strings, GetSupply
 * returns the chosen ListaSuministro, and the other methods toggle the submit button or show the
 * result, an error, or the SSL alert.
 */
using Data.models.Home;

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.IView
{
    public interface IReportNoLightView
    {
        string GetOrigin();
        void SetSupplyNumber();
        ListaSuministro GetSupply();
        string GetCodeByReport();
        string[] GetReasonsTexts();
        string GetReasonSelected();
        string GetObservation();
        string GetReference();
        string GetName();
        string GetLastName();
        string GetPhone();
        string GetUserID();
        void EnableSubmitButton();
        void DisableSubmitButton();
        void ShowErrorService();
        void ShowFinishProcess(string title, string firsMessage, string secondMessage);
        void NavigateToSslAlert();
    }
}

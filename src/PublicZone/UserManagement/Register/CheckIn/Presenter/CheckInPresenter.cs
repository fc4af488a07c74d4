using System;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Data.models.Response.Client;
using Fr.Ganfra.MaterialSpinner;
using Google.Android.Material.TextField;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.IView;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.Presenter
{
    public class CheckInPresenter : BasePresenter
    {
        private ICheckInView view;

        public CheckInPresenter(ICheckInView view)
        {
            this.view = view;
        }

        public Task<ClientResponse> GetClientDataSalesForce(string documentNumber, Activity activity)
        {
            throw new NotImplementedException();
        }

        public void userIdentificationChanged(Activity activity, MaterialSpinner userIdentificationSpinner, EditText userIdentificationText, TextInputLayout userIdentificationInput)
        {
            throw new NotImplementedException();
        }

        public void phonePrefixChanged(MaterialSpinner phoneSpinner, EditText txtPhone, EditText txtPhoneDDD, TextInputLayout tilPhoneDDD)
        {
            throw new NotImplementedException();
        }

        public void EditTextMessageValidation(Activity activity,
            EditText txtFirstName, TextInputLayout tilFirstName,
            EditText txtFirstSurname, TextInputLayout tilFirstSurname,
            EditText userIdentificationText, TextInputLayout userIdentificationInput,
            EditText txtEmail, TextInputLayout tilEmail,
            EditText txtPhone, TextInputLayout tilPhone,
            EditText txtPassword, TextInputLayout tilPassword,
            EditText txtReenterPassword, TextInputLayout tilReenterPassword,
            TextView txtRule1, TextView txtRule2, TextView txtRule3, TextView txtRule4, TextView txtRule5,
            ImageView imgRule1, ImageView imgRule2, ImageView imgRule3, ImageView imgRule4, ImageView imgRule5,
            MaterialSpinner userIdentificationSpinner, MaterialSpinner phoneSpinner, TextView numberPhoneExample, EditText txtPhoneDDD)
        {
            throw new NotImplementedException();
        }

        public void TextChangeEditText(Activity activity,
            EditText txtFirstName, EditText txtFirstSurname, EditText userIdentificationText,
            EditText txtEmail, EditText txtPhone,
            EditText txtPassword, EditText txtReenterPassword, Button btnNext,
            CheckBox termsCheck, CheckBox privacyCheck, MaterialSpinner userIdentificationSpinner, MaterialSpinner phoneSpinner,
            TextInputLayout tilReenterPassword, EditText txtPhoneDDD)
        {
            throw new NotImplementedException();
        }

        public void TxtCheckInPasswordValidate(Activity activity, string password, TextInputLayout tilPassword,
            TextView txtRule1, TextView txtRule2, TextView txtRule3, TextView txtRule4, TextView txtRule5,
            ImageView imgRule1, ImageView imgRule2, ImageView imgRule3, ImageView imgRule4, ImageView imgRule5)
        {
            throw new NotImplementedException();
        }

        public void ClickToRegisterNext(Activity activity, EditText txtCheckInEmail,
            EditText txtFirstName, EditText txtFirstSurname, EditText txtEmail, EditText txtPassword, EditText txtPhone,
            MaterialSpinner userIdentificationSpinner, MaterialSpinner phoneSpinner, EditText userIdentificationText,
            Button btnNext, EditText txtPhoneDDD)
        {
            throw new NotImplementedException();
        }

        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }
    }
}

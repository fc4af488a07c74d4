using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using Bussines.Base;
using Bussines.Facade;
using Common.functions;
using Data.models.Response.Client;
using Data.models.Response.User.Retrieve;
using Fr.Ganfra.MaterialSpinner;
using Google.Android.Material.TextField;
using Newtonsoft.Json;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.IView;
using BradeLia.Droid.Modules.SSLExceptionManager;
using BradeLia.Droid.Modules.Utils;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.Presenter
{
    /// <summary>
    /// The sign-up form's rules, worked on the views the fragment hands over, and the account's
    /// creation.
    /// </summary>
    public class CheckInPresenter : BasePresenter
    {
        /// <summary>
        /// Positions in opcionesIdentificationUser and opcionesIdentificationPhone.
        /// </summary>
        private const int CNPJ = 1;
        private const int MOBILE = 1;

        private ICheckInView view;

        public CheckInPresenter(ICheckInView view)
        {
            this.view = view;
        }

        #region - Services -
        /// <summary>
        /// Fetches the consents that the consent screen shows, then the client record of the
        /// document; null when there is none. The loading dialog stays open for the caller to close.
        /// </summary>
        public async Task<ClientResponse> GetClientDataSalesForce(string documentNumber, Activity activity)
        {
            LoadingDialog.ViewDialogoLoading(activity);
            var consents = await BusinessBase<UserBusinessFacade>.Instance.RetrieveConsents();
            if (consents.Success)
            {
                DataManager.UserConsents = JsonConvert.SerializeObject(consents.ResponseBody);
            }
            var response = await BusinessBase<UserBusinessFacade>.Instance.GetClient(documentNumber);
            return response.ResponseBody as ClientResponse;
        }

        /// <summary>
        /// Creates the account, then sends the e-mailed code and opens its check; a refusal shows
        /// the backend's message.
        /// </summary>
        public async void ClickToRegisterNext(Activity activity, EditText txtCheckInEmail,
            EditText txtFirstName, EditText txtFirstSurname, EditText txtEmail, EditText txtPassword, EditText txtPhone,
            MaterialSpinner userIdentificationSpinner, MaterialSpinner phoneSpinner, EditText userIdentificationText,
            Button btnNext, EditText txtPhoneDDD)
        {
            btnNext.Enabled = false;
            LoadingDialog.ViewDialogoLoading(activity);
            var response = await BusinessBase<UserBusinessFacade>.Instance.CreateUser(new
            {
                Nombre = txtFirstName.Text.Trim(),
                Apellido = txtFirstSurname.Text.Trim(),
                TipoDocumento = userIdentificationSpinner.SelectedItemPosition == CNPJ ? "CNPJ" : "CPF",
                NumeroDocumento = Digits(userIdentificationText.Text),
                Email = txtEmail.Text.Trim(),
                Telefono = Digits(txtPhoneDDD.Text) + Digits(txtPhone.Text),
                Password = txtPassword.Text
            });
            LoadingDialog.CloseDialogoLoading();
            btnNext.Enabled = true;
            if (await SSLExceptionManagerCore.RetrieveResponse(response, this))
            {
                return;
            }
            if (!response.Success)
            {
                ValidationAndroid.ShowErrorMessage(response, activity);
                return;
            }
            DataManager.AccountInfoResponse = (AccountInfo)response.ResponseBody;
            if (await ValidationAndroid.sendMobileOTP(activity, "REGISTRATION", true))
            {
                view?.NavigateToVerifyCheckIn();
            }
        }
        #endregion

        #region - Form -
        public void userIdentificationChanged(Activity activity, MaterialSpinner userIdentificationSpinner, EditText userIdentificationText, TextInputLayout userIdentificationInput)
        {
            userIdentificationInput.Hint = activity.Resources.GetStringArray(Resource.Array.opcionesIdentificationUser)[userIdentificationSpinner.SelectedItemPosition];
        }

        public void phonePrefixChanged(MaterialSpinner phoneSpinner, EditText txtPhone, EditText txtPhoneDDD, TextInputLayout tilPhoneDDD)
        {
            txtPhone.Hint = txtPhone.Context.GetString(phoneSpinner.SelectedItemPosition == MOBILE ? Resource.String.checkin_phone_hint_mobile : Resource.String.checkin_phone_hint_landline);
        }

        /// <summary>
        /// Each filled field that breaks its rule shows its error; the others show none.
        /// </summary>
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
            ShowError(tilFirstName, txtFirstName, IsValidName(txtFirstName.Text), activity.GetString(Resource.String.checkin_error_name));
            ShowError(tilFirstSurname, txtFirstSurname, IsValidName(txtFirstSurname.Text), activity.GetString(Resource.String.checkin_error_name));
            ShowError(userIdentificationInput, userIdentificationText, IsValidDocument(userIdentificationSpinner.SelectedItemPosition == CNPJ, userIdentificationText.Text), activity.GetString(Resource.String.checkin_error_document));
            ShowError(tilEmail, txtEmail, IsValidEmail(txtEmail.Text), activity.GetString(Resource.String.checkin_error_email));
            ShowError(tilPhone, txtPhone, IsValidPhone(phoneSpinner.SelectedItemPosition == MOBILE, txtPhoneDDD.Text, txtPhone.Text), activity.GetString(Resource.String.checkin_error_phone));
            ShowError(tilPassword, txtPassword, PasswordRules(txtPassword.Text).All(met => met), activity.GetString(Resource.String.checkin_error_password));
            ShowError(tilReenterPassword, txtReenterPassword, txtReenterPassword.Text == txtPassword.Text, activity.GetString(Resource.String.checkin_error_repeat_password));
        }

        /// <summary>
        /// Next is enabled only when every field keeps its rule and both consents are ticked; the
        /// repeated password shows its error as it is typed.
        /// </summary>
        public void TextChangeEditText(Activity activity,
            EditText txtFirstName, EditText txtFirstSurname, EditText userIdentificationText,
            EditText txtEmail, EditText txtPhone,
            EditText txtPassword, EditText txtReenterPassword, Button btnNext,
            CheckBox termsCheck, CheckBox privacyCheck, MaterialSpinner userIdentificationSpinner, MaterialSpinner phoneSpinner,
            TextInputLayout tilReenterPassword, EditText txtPhoneDDD)
        {
            ShowError(tilReenterPassword, txtReenterPassword, txtReenterPassword.Text == txtPassword.Text, activity.GetString(Resource.String.checkin_error_repeat_password));
            btnNext.Enabled = IsValidName(txtFirstName.Text)
                && IsValidName(txtFirstSurname.Text)
                && IsValidDocument(userIdentificationSpinner.SelectedItemPosition == CNPJ, userIdentificationText.Text)
                && IsValidEmail(txtEmail.Text)
                && IsValidPhone(phoneSpinner.SelectedItemPosition == MOBILE, txtPhoneDDD.Text, txtPhone.Text)
                && PasswordRules(txtPassword.Text).All(met => met)
                && txtReenterPassword.Text == txtPassword.Text
                && termsCheck.Checked
                && privacyCheck.Checked;
        }

        /// <summary>
        /// Ticks each of the five password rules that the password meets.
        /// </summary>
        public void TxtCheckInPasswordValidate(Activity activity, string password, TextInputLayout tilPassword,
            TextView txtRule1, TextView txtRule2, TextView txtRule3, TextView txtRule4, TextView txtRule5,
            ImageView imgRule1, ImageView imgRule2, ImageView imgRule3, ImageView imgRule4, ImageView imgRule5)
        {
            var rules = PasswordRules(password);
            var ticks = new[] { imgRule1, imgRule2, imgRule3, imgRule4, imgRule5 };
            for (int i = 0; i < ticks.Length; i++)
            {
                ticks[i].Visibility = rules[i] ? ViewStates.Visible : ViewStates.Invisible;
            }
        }
        #endregion

        #region - Rules -
        private static void ShowError(TextInputLayout layout, EditText field, bool valid, string message)
        {
            var show = field.Text.Length > 0 && !valid;
            layout.Error = show ? message : null;
            layout.ErrorEnabled = show;
        }

        private static string Digits(string text)
        {
            return new string(text.Where(char.IsDigit).ToArray());
        }

        private static bool IsValidName(string name)
        {
            return name.Trim().Length >= 2 && name.Trim().All(c => char.IsLetter(c) || c == ' ' || c == '\'' || c == '-');
        }

        private static bool IsValidEmail(string email)
        {
            return Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A CPF (11 digits) or a CNPJ (14) whose two check digits agree: each is the weighted sum
        /// of the digits before it, mod 11, where a rest under 2 gives 0 and any other 11 less it.
        /// CPF weights grow from 2 at the right; CNPJ weights run 2 to 9 from the right, then again.
        /// </summary>
        private static bool IsValidDocument(bool cnpj, string document)
        {
            var digits = Digits(document);
            if (digits.Length != (cnpj ? 14 : 11) || digits.Distinct().Count() == 1)
            {
                return false;
            }
            for (int length = digits.Length - 2; length < digits.Length; length++)
            {
                int sum = 0;
                for (int i = 0; i < length; i++)
                {
                    int fromRight = length - 1 - i;
                    sum += (digits[i] - '0') * (cnpj ? fromRight % 8 + 2 : fromRight + 2);
                }
                int rest = sum % 11;
                if (digits[length] - '0' != (rest < 2 ? 0 : 11 - rest))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// An area code of two digits, not starting with 0, and a mobile number of nine digits
        /// starting with 9, or a landline of eight starting with 2 to 5.
        /// </summary>
        private static bool IsValidPhone(bool mobile, string areaCode, string phone)
        {
            return Regex.IsMatch(areaCode.Trim(), "^[1-9][0-9]$")
                && Regex.IsMatch(Digits(phone), mobile ? "^9[0-9]{8}$" : "^[2-5][0-9]{7}$");
        }

        /// <summary>
        /// At least 8 characters, an upper-case letter, a lower-case letter, a digit and a sign.
        /// </summary>
        private static bool[] PasswordRules(string password)
        {
            return new[]
            {
                password.Length >= 8,
                password.Any(char.IsUpper),
                password.Any(char.IsLower),
                password.Any(char.IsDigit),
                password.Any(c => !char.IsLetterOrDigit(c))
            };
        }
        #endregion

        public override void ShowSslExceptionAlert()
        {
            view?.NavigateToSslAlert();
        }
    }
}

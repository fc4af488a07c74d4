/*
 * Runs the check-in step of registration: it reads the document number, supply number, origin and
 * analytics transaction from the fragment arguments, wires the form fields to the
 * CheckInPresenter, and prefills name, email and phone from client data that the presenter
 * fetches. The presenter does the field validation. The fragment hands it the relevant views on
 * each focus change, text change and spinner choice, then adds its own blocked-email error. The
 * consent checkboxes open ConsentsActivity and take their state from its result. The presenter
 * calls back through the ICheckInView methods to go on to verification, login or the home login
 * screen, and the incoming arguments travel on to verification with an added transaction key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Navigation;
using Common.functions;
using Common_Android.CrossSectionalComponents.CrossComponents;
using Data.models.Response.Client;
using BradeLia.Droid.Modules.AdobeAnalytics;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Consents;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.IView;
using BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.Presenter;
using BradeLia.Droid.Modules.Utils;
using Fr.Ganfra.MaterialSpinner;
using Google.Android.Material.TextField;
using Microsoft.IdentityModel.Tokens;

namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.Fragment
{
    /// <summary>
    /// Implements IOnEditorActionListener only for the re-enter password field, which is the one
    /// field registered with SetOnEditorActionListener(this).
    /// </summary>
    public class CheckInFragment : BaseFragment, ICheckInView, TextView.IOnEditorActionListener
    {
        Button btnCheckInNext;
        EditText txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInInstallationNumber, txtCheckInEmail, txtCheckInPhone, txtCheckInPassword, txtCheckInReenterPassword;
        LinearLayout llBtnBack;
        TextInputLayout tilCheckInFirstName, tilCheckInFirstSurname, tilCheckInInstallationNumber, tilCheckInEmail, tilCheckInPhone, tilCheckInPassword, tilCheckInReenterPassword;
        TextView lblNameActivity;
        TextView txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5;
        ImageView imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5;
        MaterialSpinner userIdentificationSpinner,phoneidentificationspinner;
        TextInputLayout userIdentificationInput;
        EditText userIdentificationText;

        CheckBox termsAndConditionCheck,privacyCheck;

        TextView termsAndConditionButton,privacyButton;

        TextView numberPhoneExample;

        /// <summary>
        /// Created in OnCreate. FindViews subscribes handlers that call it and precompleteUserData
        /// uses it at once, so OnCreate must run before the views are wired.
        /// </summary>
        CheckInPresenter checkInPresenter;

        TextInputLayout tilCheckInPhoneDDD;
        EditText txtCheckInPhoneDDD;

        /// <summary>
        /// Holds the raw VALUE argument until FindViews replaces it with the formatted text shown
        /// in the locked identification field.
        /// </summary>
        string documentNumber;

        string instNumber;

        /// <summary>
        /// The empty bundle is replaced by the incoming Arguments in OnCreate. From then on it is
        /// what NavigateToVerifyCheckIn extends and passes to the verification step.
        /// </summary>
        Bundle bundle = new Bundle();

        public CheckInFragment() { }

        public override int ProvideLayoutId()
        {
            return Resource.Layout.xml_checkin_screen;
        }

        /// <summary>
        /// Taken from the view in OnViewCreated and used only by NavigateToVerifyHome and
        /// NavigateToMerge. Those two navigations depend on the view having been created first.
        /// </summary>
        AndroidX.Navigation.NavController navController;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.checkInPresenter = new CheckInPresenter(this);
            // VALUE and SUPPLYNUM may be absent, and then these fields stay null. FindViews checks
            // both for null before using them.
            this.documentNumber = this.Arguments.GetString("VALUE");
            this.instNumber = this.Arguments.GetString("SUPPLYNUM");
            // Keeping the original arguments means VALUE, SUPPLYNUM and ORIGIN are forwarded to
            // the next screen along with the key added in NavigateToVerifyCheckIn.
            this.bundle = this.Arguments;
            
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            navController = Navigation.FindNavController(view);

            // The analytics event is sent only when the previous screen passed a non-empty
            // transaction name.
            if (!string.IsNullOrEmpty(Arguments.GetString("ADOBE_TRANSACTION"))) {
                AdobeHelper.TrackEvent(true,Arguments.GetString("ADOBE_TRANSACTION"));
            }
        }

        public override void FindViews(View view)
        {
            btnCheckInNext = view.FindViewById<Button>(Resource.Id.btnCheckInNext);
            txtCheckInFirstName = view.FindViewById<EditText>(Resource.Id.txtCheckInFirstName);
            txtCheckInFirstSurname = view.FindViewById<EditText>(Resource.Id.txtCheckInFirstSurname);
            txtCheckInEmail = view.FindViewById<EditText>(Resource.Id.txtCheckInEmail);
            txtCheckInPhone = view.FindViewById<EditText>(Resource.Id.txtCheckInPhone);
            txtCheckInPassword = view.FindViewById<EditText>(Resource.Id.txtCheckInPassword);
            txtCheckInReenterPassword = view.FindViewById<EditText>(Resource.Id.txtCheckInReenterPassword);
            llBtnBack = view.FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            tilCheckInFirstName = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstName);
            tilCheckInFirstSurname = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInFirstSurname);
            tilCheckInInstallationNumber = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInInstallationNumber);
            txtCheckInInstallationNumber = view.FindViewById<EditText>(Resource.Id.txtCheckInInstallationNumber);
            tilCheckInEmail = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInEmail);
            tilCheckInPhoneDDD = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInPhoneDDD);
            txtCheckInPhoneDDD = view.FindViewById<EditText>(Resource.Id.txtCheckInPhoneDDD);
            tilCheckInPhone = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInPhone);
            tilCheckInPassword = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInPassword);
            tilCheckInReenterPassword = view.FindViewById<TextInputLayout>(Resource.Id.tilCheckInReenterPassword);
            lblNameActivity = view.FindViewById<TextView>(Resource.Id.lblNameActivity);
            txtCheckInPasswordCharacters = view.FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters);
            txtCheckInPasswordCharacters2 = view.FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters2);
            txtCheckInPasswordCharacters3 = view.FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters3);
            txtCheckInPasswordCharacters4 = view.FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters4);
            txtCheckInPasswordCharacters5 = view.FindViewById<TextView>(Resource.Id.txtCheckInPasswordCharacters5);
            imgCheckInPasswordCharacters2 = view.FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters2);
            imgCheckInPasswordCharacters3 = view.FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters3);
            imgCheckInPasswordCharacters4 = view.FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters4);
            imgCheckInPasswordCharacters5 = view.FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters5);
            imgCheckInPasswordCharacters = view.FindViewById<ImageView>(Resource.Id.imgCheckInPasswordCharacters);
            phoneidentificationspinner = view.FindViewById<MaterialSpinner>(Resource.Id.phoneidentificationspinner);
            userIdentificationSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.userIdentificationSpinner);
            userIdentificationInput = view.FindViewById<TextInputLayout>(Resource.Id.userIdentificationInput);
            termsAndConditionButton = view.FindViewById<TextView>(Resource.Id.termsAndConditionButton);
            userIdentificationText = view.FindViewById<EditText>(Resource.Id.userIdentificationText);
            termsAndConditionCheck = view.FindViewById<CheckBox>(Resource.Id.termsAndConditionCheck);
            numberPhoneExample = view.FindViewById<TextView>(Resource.Id.numberPhoneExample);
            privacyButton = view.FindViewById<TextView>(Resource.Id.privacyButton);
            privacyCheck = view.FindViewById<CheckBox>(Resource.Id.privacyCheck);

            // Sets the screen title and shows the back control, which pops this fragment off the
            // navigation stack.
            lblNameActivity.Text = Resources.GetString(Resource.String.EsteCargarTextoUI200);
            llBtnBack.Visibility = ViewStates.Visible;

            // The method is async void and is not awaited. The form keeps wiring while the client
            // lookup runs, and the name, email and phone fields are filled later when the data
            // arrives. That can replace text the user has already typed.
            precompleteUserData();

            // Both password fields are set to masked text input.
            txtCheckInReenterPassword.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            txtCheckInPassword.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;

            llBtnBack.Click += (c, e) =>{
                Navigation.FindNavController(llBtnBack).PopBackStack();
            };

            LoadUserIdentificationSpinner(userIdentificationSpinner);

            LoadPhoneIdentificationSpinner(phoneidentificationspinner);

            txtCheckInFirstName.FocusChange += (c, e) => { focusChangeEditText(); };

            txtCheckInFirstSurname.FocusChange += (c, e) => { focusChangeEditText(); };

            userIdentificationText.FocusChange += (c, e) => { focusChangeEditText(); };

            txtCheckInEmail.FocusChange += (c, e) => { focusChangeEditText(); };

            txtCheckInPhone.FocusChange += (c, e) => { focusChangeEditText(); };

            txtCheckInPassword.FocusChange += (c, e) => { focusChangeEditText(); };

            txtCheckInReenterPassword.FocusChange += (c, e) => { focusChangeEditText(); };

            // Changing the identification type lets the presenter adjust the identification field.
            // Both validation passes then run again, because the rules for the entered number
            // depend on the chosen type.
            userIdentificationSpinner.ItemSelected += (c, e) => { checkInPresenter.userIdentificationChanged(Activity, userIdentificationSpinner, userIdentificationText, userIdentificationInput); focusChangeEditText(); textChangeEditText(); };

            // The phone prefix choice goes only to the presenter, which gets the phone, area-code
            // field and its layout to update. No validation pass runs here.
            phoneidentificationspinner.ItemSelected += (c, e) => { checkInPresenter.phonePrefixChanged(phoneidentificationspinner,txtCheckInPhone,txtCheckInPhoneDDD,tilCheckInPhoneDDD); };

            txtCheckInFirstName.TextChanged += (c, e) => { textChangeEditText(); };

            txtCheckInFirstSurname.TextChanged += (c, e) =>{ textChangeEditText(); };

            txtCheckInEmail.TextChanged += (c, e) => { textChangeEditText(); };

            txtCheckInPhone.TextChanged += (c, e) => { textChangeEditText(); };

            // The password field also refreshes the rule indicators (the five text and image
            // pairs) on every keystroke, not only on focus changes.
            txtCheckInPassword.TextChanged += (c, e) =>{ textChangeEditText(); txtCheckInPasswordValidate(); };

            txtCheckInReenterPassword.TextChanged += (c, e) =>{ textChangeEditText(); };

            userIdentificationText.TextChanged += (c, e) =>{ textChangeEditText(); };

            // A click on the checkbox toggles it and also opens the consent screen. The returned
            // result then overwrites the toggled state in OnActivityResult.
            termsAndConditionCheck.Click += (c, e) =>{ clickedTermsAndConditions(); };

            // Ticking or unticking a consent re-runs the text-change pass, so consent state is
            // part of what the presenter evaluates.
            termsAndConditionCheck.CheckedChange += (c, e) =>{ textChangeEditText(); };

            termsAndConditionButton.Click += (c, e) => { clickedTermsAndConditions(); };

            privacyCheck.Click += (c, e) => { clickedPrivacy(); };

            privacyCheck.CheckedChange += (c, e) => { textChangeEditText(); };

            privacyButton.Click += (c, e) => { clickedPrivacy(); };

            // Every field value and both spinners go to the presenter, which performs the
            // registration step. It later calls back into one of the Navigate methods below.
            btnCheckInNext.Click += (c, e) => { checkInPresenter.ClickToRegisterNext(Activity, txtCheckInEmail, txtCheckInFirstName, txtCheckInFirstSurname, txtCheckInEmail, txtCheckInPassword, txtCheckInPhone, userIdentificationSpinner, phoneidentificationspinner, userIdentificationText, btnCheckInNext,txtCheckInPhoneDDD); };
            
            txtCheckInReenterPassword.SetOnEditorActionListener(this);
            
            TypographyEvvanix.Intance.SetActivity(Activity);

            // Any existing session is closed before the user registers.
            ValidationUtility.CloseSession();

            // An 11-character document number is formatted with FormatCPF and any other length
            // with FormatCNPJ. The field is then locked, so a number passed in from the previous
            // screen cannot be edited here.
            if(documentNumber!= null)
            {
                if (documentNumber.Length == 11)
                {
                    documentNumber = ValidationAndroid.FormatCPF(documentNumber);
                }
                else{
                    documentNumber = ValidationAndroid.FormatCNPJ(documentNumber);
                }
                userIdentificationText.Text = documentNumber;
                // Turning off focus, enabling, the cursor and the key listener together stop both
                // touch and keyboard edits of the prefilled number.
                userIdentificationText.Focusable = false;
                userIdentificationText.Enabled = false;
                userIdentificationText.SetCursorVisible(false);
                userIdentificationText.SetOnKeyListener(null);
            }
            // The installation number field is shown and filled only when SUPPLYNUM is non-empty.
            if(instNumber != null && !string.IsNullOrEmpty(instNumber))
            {
                tilCheckInInstallationNumber.Visibility = ViewStates.Visible;
                txtCheckInInstallationNumber.Text = instNumber;
            }

            // With ORIGIN equal to REGISTER, the installation field is hidden even if SUPPLYNUM
            // made it visible just above.
            if(Arguments.GetString("ORIGIN").Equals("REGISTER")){
                tilCheckInInstallationNumber.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Asks the presenter for client data for the raw VALUE argument and fills the form from
        /// the first client in the list. Any exception is swallowed, so a failed lookup leaves the
        /// fields as they were.
        /// </summary>
        async void precompleteUserData()
        {
            try
            {
                var client = await this.checkInPresenter.GetClientDataSalesForce(Arguments.GetString("VALUE"),Activity);
                // The loading dialog is closed as soon as the lookup returns, before any field is
                // filled and whatever the result.
                LoadingDialog.CloseDialogoLoading();
                // A null client or an empty list fills nothing. Only the first client is used when
                // several come back.
                if(client != null && client.ListadoCliente.Count > 0){
                    ListadoCliente cliente = client.ListadoCliente[0];
                    if(!cliente.Nombre.IsNullOrEmpty()){
                        // The first two space-separated words of Nombre become first name and
                        // surname, each lower-cased and then given an upper-case initial. For
                        // example, "MARIA SILVA SOUZA" gives "Maria" and "Silva"; a single word
                        // leaves the surname for the user.
                        this.txtCheckInFirstName.Text = cliente.Nombre.Split(" ")[0].ToLower();
                        this.txtCheckInFirstName.Text = Char.ToUpper(this.txtCheckInFirstName.Text[0]) + this.txtCheckInFirstName.Text.Substring(1);

                        if (cliente.Nombre.Split(" ").Length > 1)
                        {
                            this.txtCheckInFirstSurname.Text = cliente.Nombre.Split(" ")[1].ToLower();
                            this.txtCheckInFirstSurname.Text = Char.ToUpper(this.txtCheckInFirstSurname.Text[0]) + this.txtCheckInFirstSurname.Text.Substring(1);
                        }
                    }
                    if(!cliente.Email.IsNullOrEmpty()){
                        this.txtCheckInEmail.Text = cliente.Email;
                    }

                    var phonePrimary = "";
                    var phonePrimaryWithoutPrefix = "";
                    // A phone number must be longer than 10 characters. Its first two characters
                    // become the area code and the rest the number. For example, "21912345678"
                    // gives "21" and "912345678".
                    if(!cliente.TelefonoPreferente.IsNullOrEmpty() && cliente.TelefonoPreferente.Length > 10)
                    {
                        phonePrimary = cliente.TelefonoPreferente.Substring(0,2);
                        phonePrimaryWithoutPrefix = cliente.TelefonoPreferente.Substring(2);
                    }
                    bool phoneAssigned = false;
                    if(!phonePrimaryWithoutPrefix.IsNullOrEmpty())
                    {
                        char firstCharPrimary = phonePrimaryWithoutPrefix.First();
                        // The number is used only when the part after the area code starts with
                        // '9'. Otherwise the secondary phone is tried.
                        if (firstCharPrimary.Equals('9'))
                        {
                            this.txtCheckInPhoneDDD.Text = phonePrimary;
                            this.txtCheckInPhone.Text = phonePrimaryWithoutPrefix;
                            phoneAssigned = true;
                        }
                    }
                    // The secondary phone is read with the same length and leading-'9' rules. If
                    // neither phone qualifies, both phone fields stay as they were.
                    if (!phoneAssigned)
                    {
                        var phoneSecondary = "";
                        var phoneSecondaryWithoutPrefix = "";
                        if (!cliente.TelefonoSecundario.IsNullOrEmpty() && cliente.TelefonoSecundario.Length > 10)
                        {
                            phoneSecondary = cliente.TelefonoSecundario.Substring(0, 2);
                            phoneSecondaryWithoutPrefix = cliente.TelefonoSecundario.Substring(2);
                        }
                        if (!phoneSecondaryWithoutPrefix.IsNullOrEmpty())
                        {
                            char firstCharSecondary = phoneSecondaryWithoutPrefix.First();
                            if (firstCharSecondary.Equals('9'))
                            {
                                this.txtCheckInPhoneDDD.Text = phoneSecondary;
                                this.txtCheckInPhone.Text = phoneSecondaryWithoutPrefix;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the consent screen with CONSENT set to TERMS and request code 0. The same key
        /// comes back in the result, and OnActivityResult switches on it.
        /// </summary>
        private void clickedTermsAndConditions()
        {
            Intent intent = new Intent(Activity, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", "TERMS");
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Same flow as clickedTermsAndConditions, with CONSENT set to PRIVACY, so the result
        /// updates the privacy checkbox.
        /// </summary>
        private void clickedPrivacy()
        {
            Intent intent = new Intent(Activity, typeof(ConsentsActivity));
            intent.PutExtra("CONSENT", "PRIVACY");
            StartActivityForResult(intent, 0);
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A null result intent becomes an empty string, which matches no case, so neither
            // checkbox changes. Upper-casing makes the match ignore case.
            var consentType = data != null ? data.GetStringExtra("CONSENT") : "";
            consentType = consentType.ToUpper();

            switch(consentType)
            {
                case ("TERMS"):
                    // The box is ticked only when the consent screen reports acceptance; any other
                    // result clears it even if it was ticked before.
                    termsAndConditionCheck.Checked = resultCode == (int)Result.Ok;
                break;

                case ("PRIVACY"):
                    // Same rule as the terms box: only an OK result leaves the privacy box ticked.
                    privacyCheck.Checked = resultCode == (int)Result.Ok;
                break;
            }

        }

        /// <summary>
        /// Runs the presenter's full message validation when any form field gains or loses focus,
        /// or when the identification type changes. It passes every field with its layout, the
        /// password indicators, both spinners and the phone example label.
        /// </summary>
        private void focusChangeEditText()
        {
            checkInPresenter.EditTextMessageValidation(
                Activity,
                txtCheckInFirstName, tilCheckInFirstName,
                txtCheckInFirstSurname, tilCheckInFirstSurname,
                userIdentificationText,userIdentificationInput,
                txtCheckInEmail, tilCheckInEmail,
                txtCheckInPhone, tilCheckInPhone,
                txtCheckInPassword, tilCheckInPassword,
                txtCheckInReenterPassword, tilCheckInReenterPassword,
                txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5,
                imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5, 
                userIdentificationSpinner,phoneidentificationspinner,numberPhoneExample,txtCheckInPhoneDDD
            );

            //Mensagem de erro ao sair do campo caso o usuario queira usar email bloqueado
            if (this.BlockedAddress(txtCheckInEmail.Text))
            {
                // This runs after the presenter, so the blocked-email error is applied last and is
                // what the email field shows.
                string message = CommonsConstantsBR_RIO.MESSAGE_RECOVER_PASS_WRONG_USERNAME;
                tilCheckInEmail.Error = message;
                tilCheckInEmail.ErrorEnabled = true;
                tilCheckInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.color_error));
            }
        }

        /// <summary>
        /// Runs the presenter's text-change pass, which receives the field values, the next button,
        /// both consent checkboxes and both spinners. It then applies the blocked-email check.
        /// </summary>
        private void textChangeEditText()
        {
            checkInPresenter.TextChangeEditText(
                Activity,
                txtCheckInFirstName, txtCheckInFirstSurname,userIdentificationText,
                txtCheckInEmail, txtCheckInPhone,
                txtCheckInPassword, txtCheckInReenterPassword, btnCheckInNext,
                termsAndConditionCheck,privacyCheck,userIdentificationSpinner,phoneidentificationspinner,tilCheckInReenterPassword,txtCheckInPhoneDDD
            );

            //Mensagem de erro ao digitar email bloqueada
            if (this.BlockedAddress(txtCheckInEmail.Text))
            {
                // Applied after the presenter pass for the same reason as in focusChangeEditText:
                // the blocked message must win.
                string message = CommonsConstantsBR_RIO.MESSAGE_RECOVER_PASS_WRONG_USERNAME;
                tilCheckInEmail.Error = message;
                tilCheckInEmail.ErrorEnabled = true;
                tilCheckInEmail.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.color_error));
            }

        }

        /// <summary>
        /// Passes the current password text and the five rule indicators so the presenter can mark
        /// which password rules are met.
        /// </summary>
        private void txtCheckInPasswordValidate()
        {
            checkInPresenter.TxtCheckInPasswordValidate(Activity, txtCheckInPassword.Text, tilCheckInPassword, txtCheckInPasswordCharacters, txtCheckInPasswordCharacters2, txtCheckInPasswordCharacters3, txtCheckInPasswordCharacters4, txtCheckInPasswordCharacters5, imgCheckInPasswordCharacters, imgCheckInPasswordCharacters2, imgCheckInPasswordCharacters3, imgCheckInPasswordCharacters4, imgCheckInPasswordCharacters5);
        }

        /// <summary>
        /// Fills the identification-type spinner from the opcionesIdentificationUser array and
        /// selects its first entry by default.
        /// </summary>
        private void LoadUserIdentificationSpinner(MaterialSpinner spinner){
            var adapter = ArrayAdapter.CreateFromResource(Activity, BradeLia.Droid.Resource.Array.opcionesIdentificationUser, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            spinner.SetPaddingSafe(0, 0, 0, 0);
            spinner.SetSelection(0);
        }

        private void LoadPhoneIdentificationSpinner(MaterialSpinner spinner)
        {
            // Fills the phone spinner from opcionesIdentificationPhone and selects the entry at
            // index 1, with the area-code field and phone example shown to match.
            var adapter = ArrayAdapter.CreateFromResource(Activity, BradeLia.Droid.Resource.Array.opcionesIdentificationPhone, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            spinner.SetPaddingSafe(0, 0, 0, 0);
            spinner.SetSelection(1);
            txtCheckInPhoneDDD.Visibility = ViewStates.Visible;
            numberPhoneExample.Visibility = ViewStates.Visible;

            // Any phone error left from earlier is cleared so the form starts without one. The
            // error colour is still set for later messages.
            tilCheckInPhone.Error = null;
            tilCheckInPhone.ErrorEnabled = false;
            tilCheckInPhone.SetErrorTextColor(AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.color_error));
        }

        /// <summary>
        /// Only the Done action is consumed: it hides the keyboard and clears focus from the
        /// re-enter field, which also triggers a focus-change validation. Any other action returns
        /// false and gets default handling.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            bool handled = false;
            if (actionId == ImeAction.Done)
            {
                TransverseUtilitiesAndroid.Intance.HideKeyboard(Activity, this.txtCheckInReenterPassword);
                txtCheckInReenterPassword.ClearFocus();
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Send/redirect process to verify code fragment
        /// </summary>
        public void NavigateToVerifyCheckIn()
        {
            // Adds the transaction key that the next screen's OnViewCreated-style check reads to
            // send its analytics event.
            this.bundle.PutString("ADOBE_TRANSACTION", "registration-step2");

            // The step-5 screen is tracked only for the REGISTER origin.
            if (Arguments.GetString("ORIGIN").Equals("REGISTER")){
                AdobeTrackRegisterStep5();
            }
            Navigate(Resource.Id.Verification_step_Register_fragment)
                .SetAnimation(Utils.NavigationAnims.AnimType.TO_LOAD_PAGE)
                .SetExtra(bundle)
                .Execute();
        }

        /// <summary>
        /// Send/redirect process to home
        /// </summary>
        public void NavigateToVerifyHome()
        {
            // Goes to the login screen with no arguments, using the controller saved in
            // OnViewCreated.
            this.navController.Navigate(Resource.Id.loginFragment, null);
        }

        public void NavigateToMerge()
        {
            // Goes to the home login screen with no arguments.
            this.navController.Navigate(Resource.Id.home_login_fragment, null);
        }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match with one of four fixed addresses.
        /// Null or empty text, or a different case, is not treated as blocked.
        /// </summary>
        public bool BlockedAddress(string text)
        {
            List<string> blockedAddress = new List<string>();
            blockedAddress.Add("teste@teste.com");
            blockedAddress.Add("123456@teste.com");
            blockedAddress.Add("naosei@teste.com");
            blockedAddress.Add("naosei@company.example");
            bool blocked = false;
            foreach (var item in blockedAddress)
            {
                if (item.Equals(text))
                {
                    blocked = true;
                    break;
                }
            }
            return blocked;
        }

        /// <summary>
        /// Sends one screen view for registration step 5. The page name is both the screen argument
        /// and the copyPageName property, and unused properties are sent as empty strings.
        /// </summary>
        private void AdobeTrackRegisterStep5()
        {
            var props = new Dictionary<string, string>{
                {"digitalProperty","app"},
                {"server","app-prelogin area"},
                {"language","pt"},
                {"level1","prelogin-home"},
                {"level2","registration"},
                {"level3","step5"},
                {"copyPageName","app:br:prelogin-home:registration:step5"},
                {"userStatus","not logged"},
                {"processType","transactional"},
                {"processName","registration"},
                {"userType",""},
                {"processSubType",""},
                {"processVersion",""},
                {"processStepName","step5"},
                {"processStepNumber","5"},
                {"processEngagement",""}
            };

            AdobeHelper.TrackScreen("app:br:prelogin-home:registration:step5", props);
        }

        public void NavigateToSslAlert()
        {
            // Hands off to the base class's SSL exception navigation with -1 as its argument.
            NavigateToSslException(-1);
        }
    }
}

/*
 * Shows the form for reporting a power outage and passes its input to ReportNoLightPresenter,
 * which builds and sends the case. The screen runs in public mode when the ORIGIN argument is
 * "PUBLIC_REPORT_NO_LIGHT"; there the supply and contact data arrive as arguments. Otherwise it
 * runs in private mode: those fields stay null and an info dialog opens on start. Each edit to the
 * reason, observation or reference makes the presenter re-check the form and switch the submit
 * button, and submitting runs the presenter's SendReport. The presenter reads the form through the
 * getters here and answers through the enable, error and finish methods.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Data.models.Home;
using Data.services.Result;
using Newtonsoft.Json;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.Commons.CustomToolbar;
using BradeLia.Droid.Modules.Commons.Supply.Component;
using BradeLia.Droid.Modules.Commons.ViewStateComponent;
using BradeLia.Droid.Modules.Commons.FinishProcess;
using BradeLia.Droid.Modules.Commons.GenericModalDialog;
using BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.IView;
using BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.Presenter;

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.ReportNoLight.Fragment
{
    public class ReportNoLightFragment : BaseFragment, IReportNoLightView
    {
        #region - Instance Variables -

        public const string TAG = "ReportNoLightFragment";

        private CustomToolbar customtoolbar;
        private PrincipalSupplyComponent principalSupplyComponent;
        private ViewStateComponent viewStateComponent;
        private FinishProcess finishProcess;

        private ReportNoLightPresenter presenter;

        /// <summary>
        /// A dropdown over the no_light_report_reasons array; its text, not an index, is what the
        /// presenter matches to a reason code.
        /// </summary>
        private AutoCompleteTextView
            report_no_light_reason;
        private EditText report_no_light_input_observation;
        private EditText report_no_light_input_reference;

        /// <summary>
        /// These and the client fields below are filled only by GetExtras in public mode; in
        /// private mode they stay null and the presenter reads the stored session instead.
        /// </summary>
        private string origin;
        private string supplyNumber;
        private string clientID;
        private string clientName;
        private string clientLastName;
        private string clientPhone;

        /// <summary>
        /// Request type read from resources in FindViews; GetCodeByReport hands it to the presenter
        /// for public reports.
        /// </summary>
        private string reasonCodeReport;

        private Button report_no_light_send_submit_button;

        private GenericModalDialog infoDialog;

        private ListaSuministro supply;
        private bool isPublic;

        #endregion

        #region - Override Methods -
        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_report_no_light;
        }

        public override void FindViews(View view)
        {
            customtoolbar = view.FindViewById<CustomToolbar>(Resource.Id.usersignup_customtoolbar);
            principalSupplyComponent = view.FindViewById<PrincipalSupplyComponent>(Resource.Id.report_no_light_supply);
            viewStateComponent = view.FindViewById<ViewStateComponent>(Resource.Id.report_no_light_view_state_component);
            finishProcess = view.FindViewById<FinishProcess>(Resource.Id.report_no_light_finish_process);

            report_no_light_reason = view.FindViewById<AutoCompleteTextView>(Resource.Id.report_no_light_reason);
            report_no_light_input_observation = view.FindViewById<EditText>(Resource.Id.report_no_light_input_observation);
            report_no_light_input_reference = view.FindViewById<EditText>(Resource.Id.report_no_light_input_reference);
            report_no_light_send_submit_button = view.FindViewById<Button>(Resource.Id.report_no_light_send_submit_button);
            reasonCodeReport = Resources.GetString(Resource.String.report_no_light_reason_code);
        }

        /// <summary>
        /// FindViews must run before SetTexts and SetFieldsEvents, which touch the views. GetExtras
        /// must run before SetTexts and ShowInfoDialog, which branch on isPublic.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            presenter = new ReportNoLightPresenter(this);
            SetNavController(view);
            presenter.SetTypeView();
            FindViews(view);
            ShowBottomNav(false);
            GetExtras();
            SetTexts();
            SetFieldsEvents();
            ShowInfoDialog();
        }
        #endregion

        #region - Public Methods -

        private void GetExtras()
        {
            // Public mode needs this exact origin string; any other value, or no arguments, leaves
            // the screen in private mode.
            origin = Arguments?.GetString("ORIGIN");

            isPublic = origin == "PUBLIC_REPORT_NO_LIGHT";

            if (isPublic)
            {
                string supplyString = Arguments?.GetString("SUPPLY_OBJ") ?? String.Empty;

                // The supply arrives as JSON under SUPPLY_OBJ; its supply code is kept apart for
                // the supply component.
                supply = JsonConvert.DeserializeObject<ListaSuministro>(supplyString);

                supplyNumber = supply.CodigoSuministro;
                clientID = Arguments?.GetString("CLIENT_ID");
                clientName = Arguments?.GetString("NAME");
                clientLastName = Arguments?.GetString("LASTNAME");
                clientPhone = Arguments?.GetString("PHONE");
            }
        }
        private void SetFieldsEvents()
        {
            // Every change to the three inputs makes the presenter re-check the form, which
            // enables submit only when a reference, a reason and a matching reason code are
            // present.
            report_no_light_reason.ItemSelected += (c, e) =>
            {
                presenter.ValuesHaveChanged();
            };
            report_no_light_input_observation.TextChanged += (c, e) =>
            {
                presenter.ValuesHaveChanged();
            };
            report_no_light_input_reference.TextChanged += (c, e) =>
            {
                presenter.ValuesHaveChanged();
            };

            report_no_light_send_submit_button.Click += (c, e) =>
            {
                // The presenter's SendReport is handed to the view state component to run instead
                // of being called directly.
                viewStateComponent.ExecuteMethod(presenter.SendReport);
            };
        }
        private void SetTexts()
        {
            customtoolbar.SetTitle(Resources.GetString(Resource.String.report_no_light_input_label1));

            if (isPublic)
            {
                SetSupplyNumber();
            }

            // Built from the same array that GetReasonsTexts returns, so the shown text and its
            // array position stay aligned with the presenter's lookup.
            ArrayAdapter dropdownAdapter = ArrayAdapter.CreateFromResource(Context, Resource.Array.no_light_report_reasons, Resource.Layout.dropdown_menu_popup_item);
            dropdownAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            report_no_light_reason.Adapter = dropdownAdapter;
            // AutoCompleteTextView starts filtering suggestions only after this many typed
            // characters, so short input does not narrow the list.
            report_no_light_reason.Threshold = 100;
        }
        public ListaSuministro GetSupply()
        {
            return supply;
        }
        public void SetSupplyNumber()
        {
            principalSupplyComponent.SetCustomSupply(supplyNumber, "");
        }
        public string GetOrigin()
        {
            return origin;
        }
        public string GetStatus()
        {
            return Resources.GetString(Resource.String.report_no_light_status);
        }
        public string GetCodeByReport()
        {
            return reasonCodeReport;
        }
        public string[] GetReasonsTexts()
        {
            return Resources.GetStringArray(Resource.Array.no_light_report_reasons);
        }
        /// <summary>
        /// Returns the visible text; the presenter finds the code by comparing it with each entry
        /// of the reasons array, so typed text that matches no entry yields no code.
        /// </summary>
        public string GetReasonSelected()
        {
            return report_no_light_reason.Text;
        }
        public string[] GetReasonsCodeTexts()
        {
            return Resources.GetStringArray(Resource.Array.no_light_report_reasons);
        }
        public string GetObservation()
        {
            return report_no_light_input_observation.Text;
        }
        public string GetReference()
        {
            return report_no_light_input_reference.Text;
        }
        public string GetName()
        {
            return clientName;
        }
        public string GetLastName()
        {
            return clientLastName;
        }
        public string GetPhone()
        {
            return clientPhone;
        }
        public string GetUserID()
        {
            return clientID;
        }
        /// <summary>
        /// Only private mode shows this dialog; its single button closes it.
        /// </summary>
        private void ShowInfoDialog()
        {
            if (!isPublic)
            {
                infoDialog = new GenericModalDialog(
                    Resources.GetString(Resource.String.report_no_light_paragraph1),
                    Resources.GetString(Resource.String.warning_message_ok),
                    () => {
                        infoDialog.Dismiss();
                    }
                );

                infoDialog.Show(Activity.SupportFragmentManager, TAG);
            }
        }
        public void EnableSubmitButton()
        {
            report_no_light_send_submit_button.Enabled = true;
        }
        public void DisableSubmitButton()
        {
            report_no_light_send_submit_button.Enabled = false;
        }
        public void ShowErrorService()
        {
            viewStateComponent.ShowFailState();
        }
        /// <summary>
        /// Switches the state component to success before building the finish screen with a title,
        /// two lines of text and an exit button; isPublic is passed to Show.
        /// </summary>
        public void ShowFinishProcess(string title, string firsMessage, string secondMessage)
        {
            viewStateComponent.ShowSuccessState();

            finishProcess
                .SetTitle(title)
                .AddText(firsMessage, false)
                .AddText(secondMessage, false)
                .AddExitButton()
                .Show(isPublic);
            }
        #endregion
        public void NavigateToSslAlert()
        {
            NavigateToSslException(-1);
        }
    }
}

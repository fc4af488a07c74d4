/*
 * Reconnection screen. OnViewCreated builds a ReconnectionPresenter, fills the subtype spinner
 * from a string array, wires the send button, and asks the presenter to check the supply. From
 * then on the presenter drives the screen through IReconnectionView callbacks: it reveals the
 * form, shows the finish panel, a one-button dialog or the fail state, or opens the SSL screen.
 * Pressing send passes the subtype number and the reference text to the presenter.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BradeLia.Droid.Modules.Commons.CustomToolbar;
using BradeLia.Droid.Modules.Commons.FinishProcess;
using BradeLia.Droid.Modules.Commons.GenericModalDialog;
using BradeLia.Droid.Modules.Commons.ViewStateComponent;
using BradeLia.Droid.Modules.Core;
using BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.IView;
using BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.Presenter;
using Fr.Ganfra.MaterialSpinner;

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.Fragment
{
    /// <summary>
    /// Reconnection of the main supply: the supply is checked on opening, and a cut one gets the
    /// request form.
    /// </summary>
    public class ReconnectionFragment : BaseFragment, IReconnectionView
    {
        #region - Instance Variables -

        /// <summary>
        /// Tag under which the error dialog is added to the fragment manager.
        /// </summary>
        public const string TAG = "ReconnectionFragment";

        private CustomToolbar customToolbar;
        private ViewStateComponent viewStateComponent;
        private FinishProcess finishProcess;
        private LinearLayout reconnectionForm;
        private MaterialSpinner requestSubTypeSpinner;
        private EditText referencePointEditText;
        private Button sendButton;

        /// <summary>
        /// Created anew in every OnViewCreated, receiving this fragment as its view, so a rebuilt
        /// view gets a fresh presenter.
        /// </summary>
        private ReconnectionPresenter presenter;

        #endregion

        #region - Override Methods -
        public override int ProvideLayoutId()
        {
            return Resource.Layout.fragment_reconnection;
        }

        /// <summary>
        /// Called by BaseFragment.OnCreateView right after inflation, so every field is set before
        /// OnViewCreated uses it.
        /// </summary>
        public override void FindViews(View view)
        {
            customToolbar = view.FindViewById<CustomToolbar>(Resource.Id.reconnection_toolbar);
            viewStateComponent = view.FindViewById<ViewStateComponent>(Resource.Id.reconnection_view_state_component);
            finishProcess = view.FindViewById<FinishProcess>(Resource.Id.reconnection_finish_process);
            reconnectionForm = view.FindViewById<LinearLayout>(Resource.Id.reconnection_form);
            requestSubTypeSpinner = view.FindViewById<MaterialSpinner>(Resource.Id.reconnection_request_subtype);
            referencePointEditText = view.FindViewById<EditText>(Resource.Id.reconnection_reference_point);
            sendButton = view.FindViewById<Button>(Resource.Id.reconnection_send_button);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Stores the controller, so later Navigate and NavigateToSslException calls need not
            // look it up from View.
            SetNavController(view);
            presenter = new ReconnectionPresenter(this);
            customToolbar.SetTitle(GetString(Resource.String.toolbar_title_reconnection));

            // Entries come from the reconnection_request_subtypes array, and their order must
            // match the subtype numbers the send handler computes from the position.
            var adapter = ArrayAdapter.CreateFromResource(Context, Resource.Array.reconnection_request_subtypes, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            requestSubTypeSpinner.Adapter = adapter;
            // Selects the first entry, which the send handler turns into subtype 1 (position 0
            // plus 1).
            requestSubTypeSpinner.SetSelection(0);

            // Request subtypes are numbered from 1, in the array's order.
            sendButton.Click += (c, e) => presenter.ReconnectionPayment(requestSubTypeSpinner.SelectedItemPosition + 1, referencePointEditText.Text);

            // Called last, after the spinner and button are ready, so any callback the presenter
            // makes finds every view in place.
            presenter.VerifySupply();
        }
        #endregion

        #region - Public Methods -
        public void ShowReconnectionData()
        {
            reconnectionForm.Visibility = ViewStates.Visible;
        }

        public void NavigateToFinishProcess(ReconnectionConfig config)
        {
            // Restores content that an earlier ShowError hid, then fills the finish panel with the
            // config's title, body and protocol, in that order, followed by an exit button.
            viewStateComponent.ShowSuccessState();
            finishProcess
                .SetTitle(config.title)
                .AddText(config.body, false)
                .AddText(config.protocol, false)
                .AddExitButton()
                .Show(false);
        }

        public void ShowServiceOtherCode()
        {
            // Declared null first so the lambda can capture the variable; the lambda only runs on
            // a click, by which time the dialog has been assigned.
            GenericModalDialog messageDialog = null;
            messageDialog = new GenericModalDialog(
                GetString(Resource.String.reconnection_service_error),
                GetString(Resource.String.warning_message_ok),
                () => messageDialog.Dismiss());
            messageDialog.Show(Activity.SupportFragmentManager, TAG);
        }

        public void ShowError()
        {
            viewStateComponent.ShowFailState();
        }

        public void NavigateToSslAlert()
        {
            // Sends -1 in the ERROR_CODE extra that NavigateToSslException builds, because this
            // callback carries no code to pass on.
            NavigateToSslException(-1);
        }
        #endregion
    }
}

// Android resource ids of the app, kept in step with Resources/ by hand (Xamarin would generate this file).
namespace BradeLia.Droid
{
    public partial class Resource
    {
        public partial class Array
        {
            public const int no_light_report_reasons = 0x7f010001;
            public const int opcionesIdentificationPhone = 0x7f010002;
            public const int opcionesIdentificationUser = 0x7f010003;
            public const int reconnection_request_subtypes = 0x7f010004;
        }

        public partial class Color
        {
            public const int color_error = 0x7f020001;
            public const int hughes_base_evvanix = 0x7f020002;
            public const int neutral2 = 0x7f020003;
            public const int neutral5 = 0x7f020004;
        }

        public partial class Drawable
        {
            public const int general_primary_button = 0x7f030001;
            public const int general_primary_button_disabled = 0x7f030002;
        }

        public partial class Id
        {
            public const int action_historicalConsumption_to_selectSupply = 0x7f040001;
            public const int action_reverseFragment_to_mergeFragment = 0x7f040002;
            public const int action_reverseFragment_to_navigation_login = 0x7f040003;
            public const int action_subscription_confirmation = 0x7f040004;
            public const int action_succes_select_supplies_to_myData = 0x7f040005;
            public const int action_success_select_to_automatic_debit_registration = 0x7f040006;
            public const int action_success_select_to_request_protocol = 0x7f040007;
            public const int action_successfulselectsupply_paymentsummaryfragment = 0x7f040008;
            public const int action_successfulselectSupplytopublicreportnolight = 0x7f040009;
            public const int action_successfulselectSupplytoreportnolight = 0x7f04000a;
            public const int action_successselectsupply_to_deadlinelacklightquery = 0x7f04000b;
            public const int action_successselectsupply_to_onDemandFlow = 0x7f04000c;
            public const int action_successSelectSupply_to_signedState = 0x7f04000d;
            public const int action_successSelectSupply_to_summary = 0x7f04000e;
            public const int action_verifyCheckInFragment_to_finishCheckInFragment = 0x7f04000f;
            public const int action_verifyCheckInFragment_to_mergeFragment = 0x7f040010;
            public const int action_verifyCheckInFragment_to_navigation_login = 0x7f040011;
            public const int addressTextView = 0x7f040012;
            public const int arrowRightImageView = 0x7f040013;
            public const int automaticDebitRegistrationFragment = 0x7f040014;
            public const int btnCheckInNext = 0x7f040015;
            public const int btnConsentAgree = 0x7f040016;
            public const int btnConsentDisagree = 0x7f040017;
            public const int btnMessageDialogConfirm = 0x7f040018;
            public const int btnReverseEnter = 0x7f040019;
            public const int btnReverseRecoverPassword = 0x7f04001a;
            public const int btnVerifyCheckInFinish = 0x7f04001b;
            public const int btnVerifyCheckInResend = 0x7f04001c;
            public const int clientTextView = 0x7f04001d;
            public const int CompletionNavGraphFragment = 0x7f04001e;
            public const int consentWebView = 0x7f04001f;
            public const int containerCompletionConsentFragment = 0x7f040020;
            public const int containerCompletionFragment = 0x7f040021;
            public const int containerView = 0x7f040022;
            public const int ctb_toolbar = 0x7f040023;
            public const int deadlineLackLightQueryFragment = 0x7f040024;
            public const int finish_process_exit = 0x7f040025;
            public const int finish_process_text = 0x7f040026;
            public const int finish_process_title = 0x7f040027;
            public const int finishCheckInFragment = 0x7f040028;
            public const int fragmentSelectSupplies = 0x7f040029;
            public const int fragProtocolHistory = 0x7f04002a;
            public const int fsse_subtitle_tv = 0x7f04002b;
            public const int fsse_supply_recycler = 0x7f04002c;
            public const int fsse_vsc = 0x7f04002d;
            public const int historica_item_faturamento_data_termino = 0x7f04002e;
            public const int historica_item_leitura = 0x7f04002f;
            public const int historica_item_referencia = 0x7f040030;
            public const int historica_monthly_invoice_consumption_textview = 0x7f040031;
            public const int historical_consumption_recycler = 0x7f040032;
            public const int historical_consumption_supply = 0x7f040033;
            public const int historical_consumption_toolbar = 0x7f040034;
            public const int historical_consumption_view_state_component = 0x7f040035;
            public const int historicalConsumptionFragment = 0x7f040036;
            public const int home_login_fragment = 0x7f040037;
            public const int imgCheckInPasswordCharacters = 0x7f040038;
            public const int imgCheckInPasswordCharacters2 = 0x7f040039;
            public const int imgCheckInPasswordCharacters3 = 0x7f04003a;
            public const int imgCheckInPasswordCharacters4 = 0x7f04003b;
            public const int imgCheckInPasswordCharacters5 = 0x7f04003c;
            public const int lblNameActivity = 0x7f04003d;
            public const int lblVerifyCheckIn = 0x7f04003e;
            public const int llBtnBack = 0x7f04003f;
            public const int llConsents = 0x7f040040;
            public const int llReverse = 0x7f040041;
            public const int loginFragment = 0x7f040042;
            public const int mergeFragment = 0x7f040043;
            public const int myDataFragment = 0x7f040044;
            public const int nav_graph = 0x7f040045;
            public const int nav_home = 0x7f040046;
            public const int nav_searchsupply = 0x7f040047;
            public const int navigation_login = 0x7f040048;
            public const int numberPhoneExample = 0x7f040049;
            public const int paymentSecondViaFragment = 0x7f04004a;
            public const int paymentSummaryFragment = 0x7f04004b;
            public const int phoneidentificationspinner = 0x7f04004c;
            public const int principal_supply_container = 0x7f04004d;
            public const int privacyButton = 0x7f04004e;
            public const int privacyCheck = 0x7f04004f;
            public const int reconnection_finish_process = 0x7f040050;
            public const int reconnection_form = 0x7f040051;
            public const int reconnection_reference_point = 0x7f040052;
            public const int reconnection_request_subtype = 0x7f040053;
            public const int reconnection_send_button = 0x7f040054;
            public const int reconnection_toolbar = 0x7f040055;
            public const int reconnection_view_state_component = 0x7f040056;
            public const int reconnectionFragment = 0x7f040057;
            public const int report_no_light_finish_process = 0x7f040058;
            public const int report_no_light_input_observation = 0x7f040059;
            public const int report_no_light_input_reference = 0x7f04005a;
            public const int report_no_light_reason = 0x7f04005b;
            public const int report_no_light_send_submit_button = 0x7f04005c;
            public const int report_no_light_supply = 0x7f04005d;
            public const int report_no_light_view_state_component = 0x7f04005e;
            public const int reportNoLightFragment = 0x7f04005f;
            public const int requestProtocolFragment = 0x7f040060;
            public const int reverseMergeFragment = 0x7f040061;
            public const int signedStateFragment = 0x7f040062;
            public const int sms_container_cl = 0x7f040063;
            public const int sms_number_tv = 0x7f040064;
            public const int sms_supply_address_titulo_tv = 0x7f040065;
            public const int sms_supply_address_tv = 0x7f040066;
            public const int sslExceptionFragment = 0x7f040067;
            public const int subscriptionConfirmationFragment = 0x7f040068;
            public const int summaryFragment = 0x7f040069;
            public const int termsAndConditionButton = 0x7f04006a;
            public const int termsAndConditionCheck = 0x7f04006b;
            public const int tilCheckInEmail = 0x7f04006c;
            public const int tilCheckInFirstName = 0x7f04006d;
            public const int tilCheckInFirstSurname = 0x7f04006e;
            public const int tilCheckInInstallationNumber = 0x7f04006f;
            public const int tilCheckInPassword = 0x7f040070;
            public const int tilCheckInPhone = 0x7f040071;
            public const int tilCheckInPhoneDDD = 0x7f040072;
            public const int tilCheckInReenterPassword = 0x7f040073;
            public const int tilResetCodeVerifyCheckIn = 0x7f040074;
            public const int toolbar_back = 0x7f040075;
            public const int toolbar_title = 0x7f040076;
            public const int tvMessageDialogTitle = 0x7f040077;
            public const int tvTimerCheckIn = 0x7f040078;
            public const int txtCheckInEmail = 0x7f040079;
            public const int txtCheckInFirstName = 0x7f04007a;
            public const int txtCheckInFirstSurname = 0x7f04007b;
            public const int txtCheckInInstallationNumber = 0x7f04007c;
            public const int txtCheckInPassword = 0x7f04007d;
            public const int txtCheckInPasswordCharacters = 0x7f04007e;
            public const int txtCheckInPasswordCharacters2 = 0x7f04007f;
            public const int txtCheckInPasswordCharacters3 = 0x7f040080;
            public const int txtCheckInPasswordCharacters4 = 0x7f040081;
            public const int txtCheckInPasswordCharacters5 = 0x7f040082;
            public const int txtCheckInPhone = 0x7f040083;
            public const int txtCheckInPhoneDDD = 0x7f040084;
            public const int txtCheckInReenterPassword = 0x7f040085;
            public const int txtReversePassword = 0x7f040086;
            public const int txtReverseUser = 0x7f040087;
            public const int txtVeriyCheckInCode = 0x7f040088;
            public const int userIdentificationInput = 0x7f040089;
            public const int userIdentificationSpinner = 0x7f04008a;
            public const int userIdentificationText = 0x7f04008b;
            public const int usersignup_customtoolbar = 0x7f04008c;
            public const int Verification_step_Register_fragment = 0x7f04008d;
            public const int view_state_fail_message = 0x7f04008e;
        }

        public partial class Layout
        {
            public const int consents_view = 0x7f050001;
            public const int custom_toolbar = 0x7f050002;
            public const int dropdown_menu_popup_item = 0x7f050003;
            public const int fragment_historical_consumption = 0x7f050004;
            public const int fragment_reconnection = 0x7f050005;
            public const int fragment_report_no_light = 0x7f050006;
            public const int fragment_reverse_merge = 0x7f050007;
            public const int fragment_select_supplies = 0x7f050008;
            public const int fragment_verify_check_in = 0x7f050009;
            public const int item_historical_consumption = 0x7f05000a;
            public const int item_select_supply = 0x7f05000b;
            public const int layout_common_error_message_dialog_one_button = 0x7f05000c;
            public const int principalsupply_view = 0x7f05000d;
            public const int xml_checkin_screen = 0x7f05000e;
        }

        public partial class String
        {
            public const int change_screen_header = 0x7f060001;
            public const int checkin_error_document = 0x7f060002;
            public const int checkin_error_email = 0x7f060003;
            public const int checkin_error_name = 0x7f060004;
            public const int checkin_error_password = 0x7f060005;
            public const int checkin_error_phone = 0x7f060006;
            public const int checkin_error_repeat_password = 0x7f060007;
            public const int checkin_phone_hint_landline = 0x7f060008;
            public const int checkin_phone_hint_mobile = 0x7f060009;
            public const int dialog_continue = 0x7f06000a;
            public const int division_desc = 0x7f06000b;
            public const int EsteCargarTextoUI200 = 0x7f06000c;
            public const int finish_process_exit = 0x7f06000d;
            public const int historical_consumption_title = 0x7f06000e;
            public const int home_section_business_data = 0x7f06000f;
            public const int page_check_in_check_in_check_in_header = 0x7f060010;
            public const int page_finish_text_button = 0x7f060011;
            public const int page_registration_welcome_back = 0x7f060012;
            public const int reconnection_info_protocol = 0x7f060013;
            public const int reconnection_info_subtitle_1 = 0x7f060014;
            public const int reconnection_info_subtitle_2 = 0x7f060015;
            public const int reconnection_info_subtitle_3 = 0x7f060016;
            public const int reconnection_info_title_1 = 0x7f060017;
            public const int reconnection_info_title_2 = 0x7f060018;
            public const int reconnection_info_title_3 = 0x7f060019;
            public const int reconnection_service_error = 0x7f06001a;
            public const int report_no_light_failure_message = 0x7f06001b;
            public const int report_no_light_failure_message_server = 0x7f06001c;
            public const int report_no_light_failure_title = 0x7f06001d;
            public const int report_no_light_failure_title_server = 0x7f06001e;
            public const int report_no_light_input_label1 = 0x7f06001f;
            public const int report_no_light_paragraph1 = 0x7f060020;
            public const int report_no_light_reason_code = 0x7f060021;
            public const int report_no_light_status = 0x7f060022;
            public const int report_no_light_success_case_number = 0x7f060023;
            public const int report_no_light_success_message_2 = 0x7f060024;
            public const int report_no_light_success_title = 0x7f060025;
            public const int report_no_light_success_title_2 = 0x7f060026;
            public const int service_error_message = 0x7f060027;
            public const int service_problems_electric_light_success = 0x7f060028;
            public const int sma_query_protocol = 0x7f060029;
            public const int smart_client_client_number = 0x7f06002a;
            public const int text_input_section_password = 0x7f06002b;
            public const int toolbar_automatic_debit_message = 0x7f06002c;
            public const int toolbar_deadlinelacklightquery_message = 0x7f06002d;
            public const int toolbar_reconexao_message = 0x7f06002e;
            public const int toolbar_select_supply = 0x7f06002f;
            public const int toolbar_select_supply_message = 0x7f060030;
            public const int toolbar_select_supply_title = 0x7f060031;
            public const int toolbar_selectsupplayMYENELWhereRequest = 0x7f060032;
            public const int toolbar_title_automatic_debit = 0x7f060033;
            public const int toolbar_title_deadlinelacklightquery = 0x7f060034;
            public const int toolbar_title_division = 0x7f060035;
            public const int toolbar_title_reconnection = 0x7f060036;
            public const int toolbar_title_sc_cut = 0x7f060037;
            public const int toolbar_title_second_copy = 0x7f060038;
            public const int toolbar_title_select_supply = 0x7f060039;
            public const int tv_smc_my_info = 0x7f06003a;
            public const int uniqueid_text_email_verification_code_header = 0x7f06003b;
            public const int valid_date_emergency = 0x7f06003c;
            public const int valid_date_emergency_error = 0x7f06003d;
            public const int view_state_fail_message = 0x7f06003e;
            public const int warning_message_ok = 0x7f06003f;
        }

        public partial class Style
        {
            public const int AppTheme_Dialog = 0x7f070001;
            public const int ThemeNoToolbar = 0x7f070002;
        }
    }
}

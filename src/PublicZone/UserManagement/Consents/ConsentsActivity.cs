/*
 * Shows one consent text, either the terms or the privacy policy, in a WebView and hands the
 * user's answer back to the calling activity as a result. The text comes from the consents JSON
 * cached in DataManager.UserConsents, and the "CONSENT" extra chooses which one is shown. Agree
 * finishes with Result.Ok and disagree finishes with Result.Canceled. Both put the same "CONSENT"
 * value back into the result intent, so the caller can tell which consent was answered.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Common.functions;
using Data.models.Response.User.Create;
using Newtonsoft.Json;



namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Consents
{
    [Activity(Theme = "@style/ThemeNoToolbar", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConsentsActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.consents_view);

            backButton = FindViewById<LinearLayout>(Resource.Id.llBtnBack);
            appBarTitle = FindViewById<TextView>(Resource.Id.lblNameActivity);
            agreeButton = FindViewById<Button>(Resource.Id.btnConsentAgree);
            disagreeButton = FindViewById<Button>(Resource.Id.btnConsentDisagree);
            botomView = FindViewById<LinearLayout>(Resource.Id.llConsents);
            webView = FindViewById<WebView>(Resource.Id.consentWebView);

            string json = DataManager.UserConsents;

            // Deserializes the cached consents again on every creation; the JSON must hold a
            // Consents array for the lookups below.
            var responseConsents = JsonConvert.DeserializeObject<RetrieveConsentsResponse>(json);
            Consent[] consents = responseConsents.Consents;

            var consent = Intent.GetStringExtra("CONSENT");

            // Only the first entry's id is checked, so at least two consents are needed unless
            // entry 0 already matches. For example, if consents[0].Id is "120", the terms come
            // from consents[1] and the privacy text from consents[0].
            var termsHTML = consents[0].Id == "119" ? consents[0].Description : consents[1].Description;
            var privacyHTML = consents[0].Id == "120" ? consents[0].Description : consents[1].Description;
            // Any value other than "PRIVACY", including a missing extra, which reads as null,
            // shows the terms title and text.
            appBarTitle.Text = consent == "PRIVACY" ? "Política de privacidade" : "Termos e Condições";
            var htmlText = consent == "PRIVACY" ? privacyHTML : termsHTML;
            webView.Settings.JavaScriptEnabled = true;
            // Sent as base64, so a '#' or '%' in the HTML is not read as part of the data URL.
            webView.LoadData(Convert.ToBase64String(Encoding.UTF8.GetBytes(htmlText)), "text/html; charset=utf-8", "base64");

            disagreeButton.Click += (sender, e) => {
                BtnDeclineClick(consent);
            };

            agreeButton.Click += (sender, e) =>
            {
                BtnAcceptClick(consent);
            };

            backButton.Visibility = ViewStates.Visible;
            backButton.Click += (sender, e) =>
            {
                Finish();
            };

            backButton.Visibility = ViewStates.Gone;

        }


        public ConsentsActivity()
        {
        }

        LinearLayout backButton;
        LinearLayout botomView;
        TextView appBarTitle;
        Button agreeButton;
        Button disagreeButton;
        WebView webView;

        void BtnAcceptClick(string consent)
        {
            Intent result = new Intent();
            // Echoes the requested consent, so one result handler can tell a terms answer from a
            // privacy answer.
            result.PutExtra("CONSENT", consent);
            SetResult(Result.Ok, result);
            Finish();
        }

        void BtnDeclineClick(string consent)
        {
            Intent result = new Intent();
            result.PutExtra("CONSENT", consent);
            // Declining is reported as Canceled rather than as a separate code, carrying the same
            // "CONSENT" extra as an accept.
            SetResult(Result.Canceled, result);
            Finish();
        }

      
    }
}

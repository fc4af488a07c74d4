using System.Threading.Tasks;
using Android.App;
using Bussines.Base;
using Bussines.Facade;
using Common.functions;
using Data.services.Result;
using BradeLia.Droid.Modules.Commons.GenericModalDialog;

namespace BradeLia.Droid.Modules.Utils
{
    public static class ValidationAndroid
    {
        /// <summary>
        /// "12345678909" as "123.456.789-09".
        /// </summary>
        public static string FormatCPF(string cpf)
        {
            return cpf.Length == 11 ? $"{cpf[..3]}.{cpf[3..6]}.{cpf[6..9]}-{cpf[9..]}" : cpf;
        }

        /// <summary>
        /// "12345678000195" as "12.345.678/0001-95".
        /// </summary>
        public static string FormatCNPJ(string cnpj)
        {
            return cnpj.Length == 14 ? $"{cnpj[..2]}.{cnpj[2..5]}.{cnpj[5..8]}/{cnpj[8..12]}-{cnpj[12..]}" : cnpj;
        }

        /// <summary>
        /// The backend's message for a refused call, or the generic one, in a dialog.
        /// </summary>
        public static void ShowErrorMessage(ServiceResponse response, Activity activity)
        {
            GenericModalDialog dialog = null;
            dialog = new GenericModalDialog(
                response.Message ?? activity.GetString(Resource.String.service_error_message),
                activity.GetString(Resource.String.warning_message_ok),
                () => dialog.Dismiss());
            dialog.Show(((AndroidX.Fragment.App.FragmentActivity)activity).SupportFragmentManager, "ERROR");
        }

        /// <summary>
        /// The e-mail that one-time codes go to: the migrating account's, or the one being registered.
        /// </summary>
        public static string OtpEmail(bool migration)
        {
            return migration ? DataManager.UserDataMigration?.email : DataManager.AccountInfoResponse?.email;
        }

        /// <summary>
        /// Sends a one-time code to the e-mail of the account being migrated ("MIGRATION") or
        /// registered; false when the backend refused.
        /// </summary>
        public static async Task<bool> sendMobileOTP(Activity activity, string type, bool showLoading)
        {
            var email = OtpEmail(type == "MIGRATION");
            if (showLoading)
            {
                LoadingDialog.ViewDialogoLoading(activity);
            }
            var response = await BusinessBase<UserBusinessFacade>.Instance.SendOTP(email, type);
            if (showLoading)
            {
                LoadingDialog.CloseDialogoLoading();
            }
            if (!response.Success)
            {
                ShowErrorMessage(response, activity);
            }
            return response.Success;
        }
    }
}

using System.Threading.Tasks;
using Common.functions;

namespace BradeLia.Droid.Modules.Utils
{
    public static class ValidationSystemUtils
    {
        /// <summary>
        /// Waits while the home screen, which is outside this code, validates and loads the
        /// customer's data into the phone's storage.
        /// </summary>
        public static async Task WaitValidationLoadHome()
        {
            while (DataManager.LoadingHome)
            {
                await Task.Delay(200);
            }
        }
    }
}

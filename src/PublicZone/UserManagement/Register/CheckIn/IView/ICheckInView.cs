/*
 * CheckInPresenter opens the code check through this once sent, or the SSL alert.
 */
namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.CheckIn.IView
{
    public interface ICheckInView
    {
        void NavigateToVerifyCheckIn();
        void NavigateToSslAlert();
    }
}

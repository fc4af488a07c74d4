/*
 * After a right code VerifyCheckInPresenter calls closeTimer, then finish or merge (migration);
 * otherwise the SSL alert.
 */
namespace BradeLia.Droid.Modules.PublicZone.UserManagement.Register.VerifyCheckIn.IView
{
    public interface IVerifyCheckInView
    {
        void NavigateToFinishCheckIn();
        void NavigateToMerge();
        void closeTimer();
        void NavigateToSslAlert();
    }
}

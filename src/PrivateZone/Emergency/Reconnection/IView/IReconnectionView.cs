/*
 * Callbacks through which the reconnection presenter drives ReconnectionFragment; the nested
 * Request enum has a single member, Failure.
 */
namespace BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection.IView
{
    public interface IReconnectionView
    {
        enum Request
        {
            Failure
        }

        void ShowReconnectionData();
        void NavigateToFinishProcess(ReconnectionConfig config);
        void ShowServiceOtherCode();
        void ShowError();
        void NavigateToSslAlert();
    }
}

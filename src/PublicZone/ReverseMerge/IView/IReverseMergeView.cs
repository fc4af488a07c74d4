/*
 * Screen moves a reverse-merge presenter can ask for: home, merge, SSL alert.
 */
namespace BradeLia.Droid.Modules.PublicZone.ReverseMerge.IView
{
    public interface IReverseMergeView
    {
        void NavigateToHome();
        void NavigateToMerge();
        void NavigateToSslAlert();
    }
}

namespace BradeLia.Droid.Modules.Core
{
    /// <summary>
    /// Base of the presenters: each drops its view on OnDestroy and sends the view to the SSL
    /// alert when a call fails on the TLS handshake.
    /// </summary>
    public abstract class BasePresenter
    {
        public virtual void OnDestroy()
        {
        }

        public abstract void ShowSslExceptionAlert();
    }
}

namespace BradeLia.Droid.Modules.PrivateZone.Emergency.Reconnection
{
    /// <summary>
    /// The status codes the case service answers a reconnection request with.
    /// </summary>
    public enum ReconnectionStatusCode
    {
        /// <summary>The request was executed and has a case number.</summary>
        EXECUTE = 0,
        /// <summary>A reconnection of the supply is already open.</summary>
        VALIDATE = 1,
        /// <summary>The supply is connected, so there is nothing to reconnect.</summary>
        NOT_DELIVERED = 66,
        SERVICE_ERROR = 99
    }
}

namespace Data.models.Request.Case.Create.NewCaseReconnectionRequestBR_RIO
{
    /// <summary>
    /// A case of the reconnection type: the new-case fields and the meter's readability.
    /// </summary>
    public class NewCaseReconnectionRequestBodyBR_RIO : NewCaseBody
    {
        public bool LegibilidadMedidor { get; set; }
    }
}

/*
 * Body of SupplyDetailResponse; its one field is a string, not a number.
 */
namespace Data.models.Response.Supply.Retrive
{
    public class SupplyDetailBody
    {
        /// <summary>
        /// "0" connected, "1" cut.
        /// </summary>
        public string EstadoSuministro { get; set; }
    }
}

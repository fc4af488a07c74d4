/*
 * One entry of CaseRetrieveBodyBR_RIO.ListaSolicitud, holding a single date string.
 */
namespace Data.models.Response.Case.Retrieve
{
    public class ListaSolicitud
    {
        public string FechaEsperadaResolucion { get; set; }
    }
}

/*
 * A result code string and the list of ListaSolicitud entries, both null when absent.
 */
using System.Collections.Generic;

namespace Data.models.Response.Case.Retrieve
{
    public class CaseRetrieveBodyBR_RIO
    {
        public string CodigoResultado { get; set; }
        public List<ListaSolicitud> ListaSolicitud { get; set; }
    }
}

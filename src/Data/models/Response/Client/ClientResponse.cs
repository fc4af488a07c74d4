using System.Collections.Generic;

namespace Data.models.Response.Client
{
    /// <summary>
    /// The client record held for a document.
    /// </summary>
    public class ClientResponse
    {
        public List<ListadoCliente> ListadoCliente { get; set; }
    }
}

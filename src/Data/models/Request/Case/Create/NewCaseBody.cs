/*
 * Property bag for a new case: flat string fields plus nested contact, address and document
 * objects. NewCaseReconnectionRequestBodyBR_RIO extends it with one bool. If it is sent through
 * ServiceClient.Post, Json.NET writes each property under its own name, so renaming a property
 * changes the JSON key.
 */
using System.Collections.Generic;

namespace Data.models.Request.Case.Create
{
    public class NewCaseBody
    {
        public string Nombre { get; set; }
        public string SegundoNombre { get; set; }
        public string ApellidoPaterno { get; set; }
        public string ApellidoMaterno { get; set; }
        public string TelefonoPrincipal { get; set; }
        public string TelefonoSecundario { get; set; }
        public string Direccion { get; set; }
        public string Nota { get; set; }
        public string CodigoEmpresa { get; set; }
        public string Email { get; set; }
        public string TipoAtencion { get; set; }
        public string TipoSolicitud { get; set; }
        public string SolicitudSubTipo { get; set; }
        public string NumeroSuministro { get; set; }
        public string CodigoMunicipio { get; set; }
        /// <summary>
        /// The nested objects and the list have no initializers, so they stay null unless the
        /// caller sets them.
        /// </summary>
        public InformacionDireccion InformacionDireccion { get; set; }
        public InformacionContacto InformacionContacto { get; set; }
        public List<ListaDocumento> ListaDocumento { get; set; }
        public string Token { get; set; }
        public string evvanixID { get; set; }
        public string Estado { get; set; }
        public string Canal { get; set; }
    }
}

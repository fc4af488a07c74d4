/*
 * Two string properties; NewCaseBody holds a list of these as ListaDocumento.
 */
namespace Data.models.Request.Case.Create
{
    public class ListaDocumento
    {
        public string ArchivoAdjunto { get; set; }
        public string Tipo { get; set; }
    }
}

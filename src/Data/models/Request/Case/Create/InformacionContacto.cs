/*
 * Plain holder of three string properties, carried by NewCaseBody as InformacionContacto.
 */
namespace Data.models.Request.Case.Create
{
    public class InformacionContacto
    {
        public string NombreContacto { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoDocumento { get; set; }
    }
}

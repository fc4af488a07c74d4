/*
 * Holds one string, PuntoReferencia; NewCaseBody carries it as InformacionDireccion.
 */
namespace Data.models.Request.Case.Create
{
    public class InformacionDireccion
    {
        public string PuntoReferencia { get; set; }
    }
}

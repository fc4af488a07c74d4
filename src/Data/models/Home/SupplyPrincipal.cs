using Realms;

namespace Data.models.Home
{
    /// <summary>
    /// The customer's main supply; the phone stores one.
    /// </summary>
    public class SupplyPrincipal : RealmObject
    {
        public string CodigoSuministro { get; set; }
        public string Direccion { get; set; }
        public string CodigoMunicipio { get; set; }
    }
}

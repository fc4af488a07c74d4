using Realms;

namespace Data.models.Home
{
    /// <summary>
    /// One of the customer's supplies, as the backend lists them and as the phone stores them.
    /// </summary>
    public class ListaSuministro : RealmObject
    {
        public string CodigoSuministro { get; set; }
        public string Direccion { get; set; }
        public string CodigoMunicipio { get; set; }
    }
}

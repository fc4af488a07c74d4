namespace Data.models.Response.Case.Create
{
    public class NewRequestEmergenciesBody
    {
        public string CodigoResultado { get; set; }
        public string NumeroCaso { get; set; }
        /// <summary>
        /// Estimated restoration time of a known outage ("00-05").
        /// </summary>
        public string TiempoEstNorm { get; set; }
    }
}

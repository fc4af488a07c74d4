namespace Data.models.Response.Consumption.Retrieve
{
    /// <summary>
    /// One month of a supply's consumption history.
    /// </summary>
    public class GetHistoricalConsumptionsListaBR_RIO
    {
        public string FechaLectura { get; set; }
        public string LecturaActual { get; set; }
        public string Mes { get; set; }
        public string Anio { get; set; }
        public string ConsumoEnergia { get; set; }
    }
}

// The backend stand-in: ASP.NET Core minimal API over the utility's services that the app calls, with
// state in memory seeded from data.json. Every answer is computed from the request and that state.
using System.Text.Json;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Listens where --urls says, by default on http://127.0.0.1:5080.</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5080");
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            app.MapGet("/supplies", (string document) =>
            {
                var supplies = data.Supplies.Where(s => s.Owner == document).ToList();
                return supplies.Count == 0
                    ? Results.NotFound(new { message = "Nenhuma instalação encontrada para o documento." })
                    : Results.Ok(new { StatusCode = 0, Body = new { ListaSuministro = supplies.Select(s => new { s.CodigoSuministro, s.Direccion, s.CodigoMunicipio }) } });
            });

            return app;
        }
    }

    public class Data
    {
        public List<Supply> Supplies { get; set; }
    }

    public class Supply
    {
        public string CodigoSuministro { get; set; }
        public string Direccion { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Owner { get; set; }
        public string EstadoSuministro { get; set; }
    }
}

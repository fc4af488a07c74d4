// The backend stand-in: ASP.NET Core minimal API over the utility's services that the app calls, with
// state in memory seeded from data.json. Every answer is computed from the request and that state.
using System.Text.Json;
using System.Text.Json.Nodes;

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

            var cases = new List<Case>();
            var caseNumbers = 2026000000;

            // Emergencies: a known outage of the supply's municipality ("00-05"), a case already open
            // for the supply ("00-03"), an unknown supply ("00-02"), else a new case ("00-01").
            app.MapPost("/cases/emergency", (JsonObject request) =>
            {
                var supply = data.Supplies.FirstOrDefault(s => s.CodigoSuministro == (string)request["NumeroSuministro"]);
                var outage = data.Outages.FirstOrDefault(o => o.CodigoMunicipio == supply?.CodigoMunicipio);
                string code = supply == null ? "00-02" : outage != null ? "00-05"
                    : cases.Any(c => c.Type == "emergency" && c.Supply == supply.CodigoSuministro) ? "00-03" : "00-01";
                string number = null;
                if (code == "00-01")
                {
                    number = (++caseNumbers).ToString();
                    cases.Add(new Case { Number = number, Type = "emergency", Supply = supply.CodigoSuministro, Opened = DateTime.Now, Request = request });
                }
                return Results.Ok(new { StatusCode = 0, Body = new { CodigoResultado = code, NumeroCaso = number, outage?.TiempoEstNorm } });
            });

            // A case and its request; an emergency is expected to be solved four hours after it opened.
            app.MapGet("/cases/{number}", (string number) =>
            {
                var found = cases.FirstOrDefault(c => c.Number == number);
                var requests = found == null ? new object[0] : new object[]
                {
                    new { NumeroCaso = number, FechaEsperadaResolucion = found.Opened.AddHours(4).ToString("dd/MM/yyyy HH:mm"), Solicitud = found.Request }
                };
                return Results.Ok(new { StatusCode = 0, Body = new { CodigoResultado = found == null ? "1" : "0", ListaSolicitud = requests } });
            });

            app.MapGet("/supplies/{number}", (string number) =>
            {
                var supply = data.Supplies.FirstOrDefault(s => s.CodigoSuministro == number);
                return supply == null
                    ? Results.NotFound(new { message = "Instalação não encontrada." })
                    : Results.Ok(new { StatusCode = 0, Body = new { supply.EstadoSuministro } });
            });

            // Reconnections answer with the app's ReconnectionStatusCode: 0 executed (a new case), 1 one
            // already open, 66 a connected supply, 99 an unknown supply.
            app.MapPost("/cases/reconnection", (JsonObject request) =>
            {
                var supply = data.Supplies.FirstOrDefault(s => s.CodigoSuministro == (string)request["NumeroSuministro"]);
                int status = supply == null ? 99 : supply.EstadoSuministro == "0" ? 66
                    : cases.Any(c => c.Type == "reconnection" && c.Supply == supply.CodigoSuministro) ? 1 : 0;
                string number = null;
                if (status == 0)
                {
                    number = (++caseNumbers).ToString();
                    cases.Add(new Case { Number = number, Type = "reconnection", Supply = supply.CodigoSuministro, Opened = DateTime.Now, Request = request });
                }
                return Results.Ok(new { StatusCode = status, Body = new { NumeroCaso = number } });
            });

            app.MapGet("/supplies/{number}/consumption", (string number) =>
                data.Consumption.TryGetValue(number, out var months)
                    ? Results.Ok(new { StatusCode = 0, Body = new { Lista = months } })
                    : Results.NotFound(new { message = "Instalação não encontrada." }));

            app.MapGet("/clients/{document}", (string document) =>
                Results.Ok(new { ListadoCliente = data.Clients.Where(c => c.Document == document) }));

            app.MapGet("/consents", () => Results.Ok(new { data.Consents }));

            // A new unified account, unless its e-mail already has one.
            app.MapPost("/users", (JsonObject user) =>
            {
                var email = (string)user["Email"];
                if (data.Accounts.Any(a => a.email == email || a.username == email))
                    return Results.Conflict(new { message = "Já existe uma conta com este e-mail." });
                var account = new Account { username = email, email = email, password = (string)user["Password"], personalId = (string)user["NumeroDocumento"], personalIdCountry = "BR", isEvvanixId = true };
                data.Accounts.Add(account);
                return Results.Ok(new { account.email, account.personalId, account.personalIdCountry });
            });

            // One-time codes go out by e-mail; here they are printed on the console.
            var codes = new Dictionary<string, string>();
            app.MapPost("/otp/send", (JsonObject request) =>
            {
                var email = (string)request["email"];
                if (string.IsNullOrEmpty(email)) return Results.BadRequest(new { message = "Informe o e-mail." });
                codes[email] = Random.Shared.Next(0, 1000000).ToString("D6");
                Console.WriteLine($"Código ({request["type"]}) para {email}: {codes[email]}");
                return Results.Ok(new { success = true });
            });

            app.MapPost("/otp/verify", (JsonObject request) =>
            {
                var email = (string)request["email"];
                if (email == null || !codes.TryGetValue(email, out var code) || code != (string)request["code"])
                    return Results.BadRequest(new { message = "Código inválido." });
                codes.Remove(email);
                return Results.Ok(new { success = true });
            });

            // The unified account of a customer: the one already there, else the old account just
            // confirmed, which becomes it.
            static string EvvanixId(Account unified) => "evx-" + unified.personalId;
            app.MapPost("/users/reverse-merge", (JsonObject request) =>
            {
                var old = data.Accounts.FirstOrDefault(a => !a.isEvvanixId && a.username == (string)request["username"] && a.legacyChannel == (string)request["channel"]);
                if (old == null || old.migrationToken != (string)request["token"])
                    return Results.NotFound(new { message = "Não encontramos esta conta para migrar." });
                if (old.password != (string)request["password"])
                    return Results.Json(new { message = "Senha incorreta. Tente de novo." }, statusCode: 401);
                var unified = data.Accounts.FirstOrDefault(a => a.isEvvanixId && a.personalId == old.personalId) ?? old;
                unified.isEvvanixId = true;
                return Results.Ok(new { evvanixId = EvvanixId(unified), accessToken = Guid.NewGuid().ToString("N") });
            });

            app.MapGet("/users/accounts", (string email, string personalId) => Results.Ok(new
            {
                Users = data.Accounts.Where(a => a.email == email || a.personalId == personalId)
                    .Select(a => new { a.isEvvanixId, usernames = new { email = a.username }, a.legacyChannel })
            }));

            app.MapPost("/users/{evvanixId}/notify-migration", (string evvanixId) =>
                data.Accounts.Any(a => a.isEvvanixId && EvvanixId(a) == evvanixId)
                    ? Results.Ok(new { success = true })
                    : Results.NotFound(new { message = "Conta não encontrada." }));

            app.MapGet("/users/search", (string email) =>
            {
                var found = data.Accounts.Where(a => a.isEvvanixId && (a.email == email || a.username == email)).ToList();
                return found.Count == 0
                    ? Results.NotFound(new { message = "Conta não encontrada." })
                    : Results.Ok(new { accounts = found.Select(a => new { a.email, a.personalId, a.personalIdCountry }) });
            });

            return app;
        }
    }

    public class Data
    {
        public List<Supply> Supplies { get; set; }
        public List<Outage> Outages { get; set; }
        public Dictionary<string, List<JsonObject>> Consumption { get; set; }
        public List<Client> Clients { get; set; }
        public List<JsonObject> Consents { get; set; }
        public List<Account> Accounts { get; set; }
    }

    public class Outage
    {
        public string CodigoMunicipio { get; set; }
        public string TiempoEstNorm { get; set; }
    }

    public class Client
    {
        public string Document { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public string TelefonoPreferente { get; set; }
        public string TelefonoSecundario { get; set; }
    }

    public class Account
    {
        public string username { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string legacyChannel { get; set; }
        public string personalId { get; set; }
        public string personalIdCountry { get; set; }
        public bool isEvvanixId { get; set; }
        public string migrationToken { get; set; }
    }

    public class Case
    {
        public string Number { get; set; }
        public string Type { get; set; }
        public string Supply { get; set; }
        public DateTime Opened { get; set; }
        public JsonObject Request { get; set; }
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

using Android.OS;
using Microsoft.AspNetCore.Builder;
using Common.functions;
using Data.models.Home;
using Data.models.Response.User.Retrieve;
using Data.models.Session;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradeLia.Droid.Tests
{
    [CollectionDefinition("phone")]
    public class PhoneCollection : ICollectionFixture<Backend> { }

    /// <summary>The backend stand-in, started once on a free port, and the phone pointed at it.</summary>
    public class Backend
    {
        static readonly WebApplication server = Start();

        static WebApplication Start()
        {
            var app = Server.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.StartAsync().Wait();
            Environment.SetEnvironmentVariable("BRADELIA_API_URL", app.Urls.First() + "/");
            StandIn.Phone.Init(typeof(Resource), Path.Combine(AppContext.BaseDirectory, "Resources"));
            return app;
        }

        public Backend() => _ = server;

        /// <summary>What the backend holds at that path, to see what the app sent it.</summary>
        public static System.Text.Json.Nodes.JsonNode Get(string path) =>
            System.Text.Json.Nodes.JsonNode.Parse(new HttpClient().GetStringAsync(server.Urls.First() + "/" + path).Result);
    }

    /// <summary>Opens screens on the stand-in phone with an empty data folder, or one seeded as the home screen leaves it.</summary>
    public static class Device
    {
        public static void Start(string screen, params (string key, object value)[] arguments)
        {
            var bundle = new Bundle();
            foreach (var (key, value) in arguments)
                if (value is bool b) bundle.PutBoolean(key, b); else bundle.PutString(key, (string)value);
            StandIn.Phone.Start(screen, bundle);
        }

        public static void EmptyPhone() =>
            Environment.SetEnvironmentVariable("DROID_DATA_DIR", Directory.CreateTempSubdirectory("droid").FullName);

        /// <summary>A signed-in customer with these supplies, the first one main.</summary>
        public static void SignedIn(params string[] supplies)
        {
            EmptyPhone();
            var realm = DataManager.RealmInstance;
            realm.Write(() =>
            {
                foreach (var number in supplies)
                    realm.Add(new ListaSuministro { CodigoSuministro = number, Direccion = "AV. BRASIL, " + number, CodigoMunicipio = "3304557" });
                realm.Add(new SupplyPrincipal { CodigoSuministro = supplies[0], Direccion = "AV. BRASIL, " + supplies[0], CodigoMunicipio = "3304557" });
                realm.Add(new UserSession { Username = "maria@example.com", userData = new GetProfileBody { Nombre = "Maria", ApellidoPaterno = "Silva", IdCliente = "12345678909", Email = "maria@example.com" } });
            });
        }

        /// <summary>What the phone (a browser's address) and the backend (a one-time code) printed while the action ran.</summary>
        public static string Printed(Action action)
        {
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try { action(); }
            finally { Console.SetOut(console); }
            return printed.ToString();
        }

        public static string CodeSentBy(Action action) =>
            System.Text.RegularExpressions.Regex.Match(Printed(action), @": (\d{6})").Groups[1].Value;

        public static string Text(string id) => StandIn.Phone.Find<Android.Widget.TextView>(id).Text;
    }
}

// Stand-in for Realm's .NET API on the stand-in phone: each type's objects are kept in realm.json in the
// phone's data folder, read when the instance opens and written when a write transaction ends.
using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;
using StandIn;

namespace Realms
{
    public abstract class RealmObject { }

    public class Realm
    {
        static readonly JsonSerializerOptions options = new() { IncludeFields = true };
        readonly JsonObject document;
        readonly Dictionary<Type, IList> lists = new();
        bool writing;

        static string FilePath => Storage.File("realm.json");

        Realm()
        {
            document = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
        }

        public static Realm GetInstance() => new();

        List<T> Of<T>()
        {
            if (!lists.TryGetValue(typeof(T), out var list))
                lists[typeof(T)] = list = document[typeof(T).Name]?.Deserialize<List<T>>(options) ?? new List<T>();
            return (List<T>)list;
        }

        /// <summary>
        /// Objects here are plain, not managed: changing one outside Write does not throw, as Realm
        /// does, and any change to an object in these lists is saved at this instance's next Write.
        /// </summary>
        public IQueryable<T> All<T>() where T : RealmObject => Of<T>().AsQueryable();

        public T Add<T>(T obj) where T : RealmObject
        {
            if (!writing) throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            Of<T>().Add(obj);
            return obj;
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            if (!writing) throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            Of<T>().Clear();
        }

        public void Write(Action action)
        {
            writing = true;
            try { action(); }
            finally { writing = false; }
            foreach (var (type, list) in lists) document[type.Name] = JsonSerializer.SerializeToNode(list, list.GetType(), options);
            File.WriteAllText(FilePath, document.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }
}

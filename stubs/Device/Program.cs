// The phone's part of the stand-in phone: starts the app's screen named on the command line, with the
// KEY=VALUE pairs as its arguments, then takes one command a line and prints the screen after each.
using System.Globalization;
using System.Reflection;
using Android.OS;
using Newtonsoft.Json;
using StandIn;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: SCREEN [KEY=VALUE ...], then commands: type ID TEXT | tap ID | pick ID N | focus ID | back | wait SECONDS | screen | set CLASS.MEMBER JSON | quit");
    return 2;
}
Phone.Init(typeof(BradeLia.Droid.Resource), Path.Combine(AppContext.BaseDirectory, "Resources"));
var arguments = new Bundle();
foreach (var pair in args.Skip(1))
{
    var (key, value) = (pair[..pair.IndexOf('=')], pair[(pair.IndexOf('=') + 1)..]);
    if (value is "true" or "false") arguments.PutBoolean(key, value == "true");
    else arguments.PutString(key, value);
}
try
{
    Phone.Start(args[0], arguments);
    Console.WriteLine(Phone.Render());
    string line;
    while ((line = Console.ReadLine()) != null)
    {
        var words = line.Trim().Split(' ', 3);
        try
        {
            switch (words[0])
            {
                case "type": Phone.Type(words[1], words.Length > 2 ? words[2] : ""); break;
                case "tap": Phone.Tap(words[1]); break;
                case "pick": Phone.Pick(words[1], int.Parse(words[2])); break;
                case "focus": Phone.Focus(words[1]); break;
                case "back": Phone.Back(); break;
                case "wait": Phone.Wait(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "screen": break;
                case "set": Set(words[1], string.Join(' ', words.Skip(2))); break;
                case "quit": return 0;
                case "": continue;
                default: throw new InputException("unknown command " + words[0]);
            }
        }
        catch (Exception e) when (e is InputException or IndexOutOfRangeException or FormatException or JsonException)
        {
            Console.WriteLine("? " + e.Message);
            continue;
        }
        Console.WriteLine(Phone.Render());
    }
    return 0;
}
catch (Exception crash)
{
    Console.Error.WriteLine("The app stopped: " + crash);
    return 1;
}

// Stands in for what the screens before this one leave behind, then builds the screen again with it.
static void Set(string target, string json)
{
    var dot = target.LastIndexOf('.');
    var type = Phone.App.GetTypes().FirstOrDefault(t => t.Name == target[..dot] || t.FullName == target[..dot])
        ?? throw new InputException("no class " + target[..dot]);
    const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
    var member = (MemberInfo)type.GetProperty(target[(dot + 1)..], flags) ?? type.GetField(target[(dot + 1)..], flags)
        ?? throw new InputException($"no static member {target}");
    if (member is PropertyInfo p) p.SetValue(null, JsonConvert.DeserializeObject(json, p.PropertyType));
    else ((FieldInfo)member).SetValue(null, JsonConvert.DeserializeObject(json, ((FieldInfo)member).FieldType));
    Phone.Rebuild();
}

// Stand-in for the HR application service, not the product: on 127.0.0.1 it answers
// POST /Configuration/Databases with the databases of its settings (settings.json, or the file named as the
// first argument), when the request's {"value": ...} carries the service's password; otherwise 401.
using System.Net;
using System.Text.Json;

string settingsFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
var settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(settingsFile));

var listener = new HttpListener();
// The add-in asks http://localhost:<port>; both names of the loopback are served.
listener.Prefixes.Add("http://127.0.0.1:" + settings.Port + "/");
listener.Prefixes.Add("http://localhost:" + settings.Port + "/");
listener.Start();
Console.WriteLine("HR service stand-in on http://127.0.0.1:" + settings.Port);
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    HttpListenerResponse response = context.Response;
    try
    {
        if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath.TrimEnd('/') != "/Configuration/Databases")
            response.StatusCode = 404;
        else if (ReadPassword(context.Request) != settings.Password)
            response.StatusCode = 401;
        else
        {
            response.ContentType = "application/json";
            await JsonSerializer.SerializeAsync(response.OutputStream, settings.Databases);
        }
    }
    finally
    {
        response.Close();
    }
}

static string ReadPassword(HttpListenerRequest request)
{
    try
    {
        using var body = JsonDocument.Parse(request.InputStream);
        return body.RootElement.GetProperty("value").GetString();
    }
    catch (Exception ex) when (ex is JsonException || ex is KeyNotFoundException || ex is InvalidOperationException)
    {
        return null;
    }
}

public class DatabaseEntry
{
    public string Key { get; set; }
    public string Name { get; set; }
    public string Server { get; set; }
    public string Database { get; set; }
}

public class Settings
{
    public int Port { get; set; }
    public string Password { get; set; }
    public List<DatabaseEntry> Databases { get; set; }
}

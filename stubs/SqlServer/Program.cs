// Stand-in for Microsoft SQL Server, not the product: it speaks TDS 7.4 on 127.0.0.1 (no encryption) and
// hands the SQL to SQLite. The settings (settings.json, or the file named as the first argument) give the
// port, the data folder and the logins; the login's database is the SQLite file <database>.db in the
// data folder. Integrated Security is refused: there is no Windows domain here.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using SqlServerStandin;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
string settingsFile = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json"));
var settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(settingsFile));
settings.DataFolder = Path.Combine(Path.GetDirectoryName(settingsFile), settings.DataFolder);

var listener = new TcpListener(IPAddress.Loopback, settings.Port);
listener.Start();
Console.WriteLine("SQL Server stand-in on 127.0.0.1," + settings.Port + ", data in " + settings.DataFolder);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, settings).Run());
}

namespace SqlServerStandin
{
    public class Login
    {
        public string User { get; set; }
        public string Password { get; set; }
    }

    public class Settings
    {
        public int Port { get; set; }
        public string DataFolder { get; set; }
        public List<Login> Logins { get; set; }
    }
}

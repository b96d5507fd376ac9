/*
 * Plays SQL Server's side of one TDS connection. It runs the statements on a SQLite file named
 * after the requested database in the configured data folder, and it checks logins only against
 * the configured list. Unlike SQL Server, it offers no encryption, so no TLS is started. It
 * answers message types other than prelogin, login, batch, RPC and attention with error 50000.
 */
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandin
{
    /// <summary>One client connection: reads TDS messages and answers them (MS-TDS, version 7.4).</summary>
    public sealed class Session
    {
        const int PacketSize = 4096;
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TabularResult = 0x04;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly Settings settings;
        private SqliteConnection db;

        public Session(TcpClient client, Settings settings)
        {
            this.client = client;
            this.settings = settings;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                // For the pool's reset flags (0x08, 0x10), only the temp tables are dropped; other
                // session state that SQL Server resets stays as it was.
                while (ReadMessage(out byte type, out byte status, out byte[] payload))
                {
                    // A connection taken from SqlClient's pool arrives with "reset connection": its temp tables go.
                    if ((status & 0x18) != 0 && db != null)
                        TSql.DropTempTables(db);
                    var reply = new Tokens();
                    switch (type)
                    {
                        case PreLogin:
                            Send(PreLoginResponse());
                            continue;
                        case Login7:
                            bool ok = Login(new BinaryReader(new MemoryStream(payload)), reply);
                            Send(reply.ToArray());
                            if (!ok)
                                return;
                            continue;
                        case SqlBatch:
                            var batch = new BinaryReader(new MemoryStream(payload));
                            SkipAllHeaders(batch);
                            Execute(Encoding.Unicode.GetString(batch.ReadBytes(payload.Length)), new Dictionary<string, object>(), reply, false);
                            break;
                        case Rpc:
                            ExecuteRpc(new BinaryReader(new MemoryStream(payload)), reply);
                            break;
                        case Attention:
                            // SQL Server cancels the running request on attention, but here the
                            // previous request has already finished, so attention only gets its
                            // acknowledging DONE.
                            reply.Done(Tokens.DoneToken, Tokens.DoneAttention, 0);
                            break;
                        default:
                            reply.Error(50000, 16, "Nachrichtentyp " + type + " wird nicht unterstützt.");
                            reply.Done(Tokens.DoneToken, Tokens.DoneError, 0);
                            break;
                    }
                    Send(reply.ToArray());
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                db?.Dispose();
                client.Dispose();
            }
        }

        private bool ReadMessage(out byte type, out byte status, out byte[] payload)
        {
            var message = new MemoryStream();
            type = status = 0;
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExactly(header))
                {
                    payload = null;
                    return false;
                }
                if (first)
                {
                    type = header[0];
                    status = header[1];
                    first = false;
                }
                var body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadExactly(body))
                {
                    payload = null;
                    return false;
                }
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    payload = message.ToArray();
                    return true;
                }
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            return true;
        }

        private void Send(byte[] data)
        {
            byte packetId = 1;
            for (int offset = 0; offset < data.Length || offset == 0; offset += PacketSize - 8, packetId++)
            {
                int length = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = TabularResult;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId;
                Array.Copy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                if (last)
                    break;
            }
        }

        /// <summary>VERSION, ENCRYPTION (not supported, so no TLS is started), INSTOPT, THREADID, MARS.</summary>
        private static byte[] PreLoginResponse()
        {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var message = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; offset += options[i].Length, i++)
                message.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
            message.WriteByte(0xFF);
            foreach (byte[] option in options)
                message.Write(option);
            return message.ToArray();
        }

        private bool Login(BinaryReader login, Tokens reply)
        {
            login.BaseStream.Position = 25;
            bool integratedSecurity = (login.ReadByte() & 0x80) != 0;
            string user = LoginString(login, 40), password = LoginString(login, 44, true), database = LoginString(login, 68);
            // Integrated security is always refused, whatever the account.
            if (integratedSecurity)
                return LoginFailed(reply, 18452, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
            if (!settings.Logins.Any(l => string.Equals(l.User, user, StringComparison.OrdinalIgnoreCase) && l.Password == password))
                return LoginFailed(reply, 18456, "Login failed for user '" + user + "'.");
            string file = Path.Combine(settings.DataFolder, database + ".db");
            if (database.Length == 0 || !File.Exists(file))
                return LoginFailed(reply, 4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
            db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadWrite, Pooling = false }.ToString());
            db.Open();
            TSql.AddFunctions(db, user);

            reply.EnvChange(1, Tokens.BVarchar(database), Tokens.BVarchar("master"));
            reply.EnvChange(7, Tokens.BVarbyte(Tokens.Collation), Tokens.BVarbyte(new byte[0]));
            reply.LoginAck();
            // SQL Server takes the packet size the client asks for in LOGIN7; this stub ignores it
            // and always announces and uses 4096.
            reply.EnvChange(4, Tokens.BVarchar(PacketSize.ToString()), Tokens.BVarchar(PacketSize.ToString()));
            reply.Done(Tokens.DoneToken, 0, 0);
            return true;
        }

        private static bool LoginFailed(Tokens reply, int number, string message)
        {
            reply.Error(number, 14, message);
            reply.Done(Tokens.DoneToken, Tokens.DoneError, 0);
            return false;
        }

        /// <summary>A string of LOGIN7's offset table; the password's bytes are swapped in their nibbles and XOR-ed with 0xA5.</summary>
        private static string LoginString(BinaryReader login, int position, bool password = false)
        {
            login.BaseStream.Position = position;
            int offset = login.ReadUInt16(), length = login.ReadUInt16();
            login.BaseStream.Position = offset;
            byte[] bytes = login.ReadBytes(length * 2);
            if (password)
                for (int i = 0; i < bytes.Length; i++)
                {
                    int b = bytes[i] ^ 0xA5;
                    bytes[i] = (byte)((b << 4 | b >> 4) & 0xFF);
                }
            return Encoding.Unicode.GetString(bytes);
        }

        private static void SkipAllHeaders(BinaryReader reader)
        {
            reader.BaseStream.Position = reader.ReadUInt32();
        }

        /// <summary>RPC requests: sp_executesql (procedure id 10, or by name) with its statement and parameters.</summary>
        private void ExecuteRpc(BinaryReader rpc, Tokens reply)
        {
            SkipAllHeaders(rpc);
            int nameLength = rpc.ReadUInt16();
            // Special procedure ids other than 10 become an empty name, which is refused below
            // with error 2812, where SQL Server runs them.
            string procedure = nameLength == 0xFFFF ? (rpc.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(rpc.ReadBytes(nameLength * 2));
            rpc.ReadUInt16();
            var values = new List<KeyValuePair<string, object>>();
            bool ok = false;
            try
            {
                while (rpc.BaseStream.Position < rpc.BaseStream.Length)
                    values.Add(Parameters.Read(rpc));
            }
            catch (InvalidOperationException ex)
            {
                reply.Error(50000, 16, ex.Message);
                reply.Done(Tokens.DoneProcToken, Tokens.DoneError, 0);
                return;
            }
            // The declaration list, sp_executesql's second value, is skipped unread, so parameter
            // types are not checked as SQL Server checks them.
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
                reply.Error(2812, 16, "Could not find stored procedure '" + procedure + "'.");
            else
                ok = Execute((string)values[0].Value, values.Skip(2).ToDictionary(v => v.Key, v => v.Value), reply, true);
            if (ok)
                reply.ReturnStatus(0);
            reply.Done(Tokens.DoneProcToken, ok ? 0 : Tokens.DoneError, 0);
        }

        /// <summary>Runs each statement of the batch and writes its results; stops at the first error.</summary>
        private bool Execute(string sql, Dictionary<string, object> parameters, Tokens reply, bool inProcedure)
        {
            List<string> statements = TSql.Split(sql);
            if (statements.Count == 0 && !inProcedure)
                reply.Done(Tokens.DoneToken, 0, 0);
            for (int i = 0; i < statements.Count; i++)
            {
                bool more = inProcedure || i < statements.Count - 1;
                byte token = inProcedure ? Tokens.DoneInProcToken : Tokens.DoneToken;
                try
                {
                    using var command = db.CreateCommand();
                    command.CommandText = TSql.Translate(statements[i]);
                    foreach (var parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                    using var reader = command.ExecuteReader();
                    long count = reader.FieldCount > 0 ? reply.Result(reader) : reader.RecordsAffected;
                    reply.Done(token, (more ? Tokens.DoneMore : 0) | (count >= 0 ? Tokens.DoneCount : 0), count);
                }
                catch (Exception ex) when (ex is SqliteException || ex is InvalidOperationException || ex is FormatException)
                {
                    // Every failed statement is reported as error 50000 with SQLite's message, not
                    // with SQL Server's own error number.
                    reply.Error(50000, 16, ex.Message);
                    if (!inProcedure)
                        reply.Done(token, Tokens.DoneError, 0);
                    return false;
                }
            }
            return true;
        }
    }
}

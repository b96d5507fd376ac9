using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandin
{
    /// <summary>Writes the tokens of a tabular result (MS-TDS 2.2.7).</summary>
    public sealed class Tokens
    {
        public const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;

        /// <summary>SQL_Latin1_General_CP1_CI_AS: code page 1252.</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public static readonly Encoding Ansi = Encoding.GetEncoding(1252);

        private enum Kind { Int, BigInt, Float, Text, LongText, Binary }

        private readonly MemoryStream buffer = new MemoryStream();
        private readonly BinaryWriter writer;

        public Tokens()
        {
            writer = new BinaryWriter(buffer, Encoding.Unicode);
        }

        public byte[] ToArray() => buffer.ToArray();

        public static byte[] BVarchar(string value) => new[] { (byte)value.Length }.Concat(Encoding.Unicode.GetBytes(value)).ToArray();

        public static byte[] BVarbyte(byte[] value) => new[] { (byte)value.Length }.Concat(value).ToArray();

        public void Done(byte token, int status, long count)
        {
            writer.Write(token);
            writer.Write((ushort)status);
            writer.Write((ushort)0);
            writer.Write(count < 0 ? 0 : count);
        }

        public void Error(int number, byte severity, string message)
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body, Encoding.Unicode);
            w.Write(number);
            w.Write((byte)1);
            w.Write(severity);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            w.Write(BVarchar("STANDIN"));
            w.Write((byte)0);
            w.Write(1);
            writer.Write((byte)0xAA);
            writer.Write((ushort)body.Length);
            writer.Write(body.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            writer.Write((byte)0xE3);
            writer.Write((ushort)(1 + newValue.Length + oldValue.Length));
            writer.Write(type);
            writer.Write(newValue);
            writer.Write(oldValue);
        }

        /// <summary>LOGINACK for T-SQL over TDS 7.4 (its version high byte first), program version 15.0.2000.</summary>
        public void LoginAck()
        {
            byte[] name = BVarchar("Microsoft SQL Server");
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + name.Length + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.Write(name);
            writer.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void ReturnStatus(int value)
        {
            writer.Write((byte)0x79);
            writer.Write(value);
        }

        /// <summary>
        /// COLMETADATA and the ROWs of a result. A column's type follows its values: integers within 32 bits
        /// as int, other integers as bigint, numbers as float, blobs as varbinary(max), the rest as nvarchar.
        /// </summary>
        public long Result(SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var kinds = new Kind[reader.FieldCount];
            writer.Write((byte)0x81);
            writer.Write((ushort)kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                kinds[i] = KindOf(rows.Select(r => r[i]).Where(v => v != DBNull.Value).ToList(), reader.GetDataTypeName(i).ToUpperInvariant());
                writer.Write(0);
                writer.Write((ushort)0x0001);
                switch (kinds[i])
                {
                    case Kind.Int: writer.Write(new byte[] { 0x26, 4 }); break;
                    case Kind.BigInt: writer.Write(new byte[] { 0x26, 8 }); break;
                    case Kind.Float: writer.Write(new byte[] { 0x6D, 8 }); break;
                    case Kind.Binary: writer.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
                    default:
                        writer.Write((byte)0xE7);
                        writer.Write((ushort)(kinds[i] == Kind.Text ? 8000 : 0xFFFF));
                        writer.Write(Collation);
                        break;
                }
                writer.Write(BVarchar(reader.GetName(i)));
            }
            foreach (object[] row in rows)
            {
                writer.Write((byte)0xD1);
                for (int i = 0; i < kinds.Length; i++)
                    WriteValue(kinds[i], row[i] == DBNull.Value ? null : row[i]);
            }
            return rows.Count;
        }

        private static Kind KindOf(List<object> values, string declared)
        {
            if (values.Count == 0)
                return declared.Contains("INT") ? Kind.Int : declared.Contains("REAL") || declared.Contains("FLOA") ? Kind.Float :
                    declared.Contains("BLOB") || declared.Contains("IMAGE") || declared.Contains("BINARY") ? Kind.Binary : Kind.Text;
            // The same query can therefore change a column's type with its data: values 3 and
            // 5000000000 make it bigint, while 3 alone makes it int, where SQL Server's type stays
            // fixed.
            if (values.All(v => v is long))
                return values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? Kind.Int : Kind.BigInt;
            if (values.All(v => v is long || v is double))
                return Kind.Float;
            if (values.All(v => v is byte[]))
                return Kind.Binary;
            return values.Any(v => Text(v).Length > 4000) ? Kind.LongText : Kind.Text;
        }

        private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        private void WriteValue(Kind kind, object value)
        {
            switch (kind)
            {
                case Kind.Int:
                case Kind.BigInt:
                case Kind.Float:
                    writer.Write((byte)(value == null ? 0 : kind == Kind.Int ? 4 : 8));
                    if (value != null && kind == Kind.Int)
                        writer.Write((int)(long)value);
                    else if (value != null && kind == Kind.BigInt)
                        writer.Write((long)value);
                    else if (value != null)
                        writer.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
                case Kind.Text:
                    byte[] text = value == null ? null : Encoding.Unicode.GetBytes(Text(value));
                    writer.Write((ushort)(text == null ? 0xFFFF : text.Length));
                    if (text != null)
                        writer.Write(text);
                    break;
                default:
                    // PLP: the total length, the data as one chunk, a chunk of length 0.
                    byte[] data = value == null ? null : value as byte[] ?? Encoding.Unicode.GetBytes(Text(value));
                    writer.Write(data == null ? ulong.MaxValue : (ulong)data.Length);
                    if (data == null)
                        break;
                    if (data.Length > 0)
                    {
                        writer.Write(data.Length);
                        writer.Write(data);
                    }
                    writer.Write(0);
                    break;
            }
        }
    }
}

/*
 * Turns one RPC parameter of a TDS request into a name, always prefixed with @, and a value, with
 * DBNull for null. Unlike SQL Server, which takes every TDS data type, it reads only the
 * character, binary and text types listed below and throws for any other. The status byte, which
 * flags output parameters, is skipped.
 */
using System.Text;

namespace SqlServerStandin
{
    /// <summary>Reads the parameters of an RPC request (MS-TDS 2.2.6.6): name, status, TYPE_INFO, value.</summary>
    public static class Parameters
    {
        public static KeyValuePair<string, object> Read(BinaryReader rpc)
        {
            string name = Encoding.Unicode.GetString(rpc.ReadBytes(rpc.ReadByte() * 2));
            if (!name.StartsWith("@"))
                name = "@" + name;
            rpc.ReadByte();
            byte type = rpc.ReadByte();
            return new KeyValuePair<string, object>(name, ReadValue(rpc, type) ?? DBNull.Value);
        }

        private static object ReadValue(BinaryReader rpc, byte type)
        {
            switch (type)
            {
                case 0xA7: // varchar, char, nvarchar, nchar, varbinary, binary: USHORTLEN, or PLP for (max)
                case 0xAF:
                case 0xE7:
                case 0xEF:
                case 0xA5:
                case 0xAD:
                    int maxLength = rpc.ReadUInt16();
                    if (type != 0xA5 && type != 0xAD)
                        rpc.ReadBytes(5);
                    if (maxLength == 0xFFFF)
                        return Decode(type, ReadPlp(rpc));
                    int length = rpc.ReadUInt16();
                    return Decode(type, length == 0xFFFF ? null : rpc.ReadBytes(length));
                case 0x23: // text, ntext, image: LONGLEN
                case 0x63:
                case 0x22:
                    rpc.ReadInt32();
                    if (type != 0x22)
                        rpc.ReadBytes(5);
                    int longLength = rpc.ReadInt32();
                    return Decode(type, longLength == -1 ? null : rpc.ReadBytes(longLength));
                default:
                    throw new InvalidOperationException("Parametertyp 0x" + type.ToString("X2") + " wird nicht unterstützt.");
            }
        }

        private static byte[] ReadPlp(BinaryReader rpc)
        {
            if (rpc.ReadUInt64() == ulong.MaxValue)
                return null;
            var data = new MemoryStream();
            for (uint chunk = rpc.ReadUInt32(); chunk > 0; chunk = rpc.ReadUInt32())
                data.Write(rpc.ReadBytes((int)chunk));
            return data.ToArray();
        }

        private static object Decode(byte type, byte[] data)
        {
            if (data == null)
                return null;
            switch (type)
            {
                case 0xE7:
                case 0xEF:
                case 0x63:
                    return Encoding.Unicode.GetString(data);
                case 0xA7:
                case 0xAF:
                case 0x23:
                    return Tokens.Ansi.GetString(data);
                default:
                    return data;
            }
        }
    }
}

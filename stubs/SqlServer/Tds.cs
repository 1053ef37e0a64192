// Stand-in for Microsoft SQL Server: TDS 7.4 tokens, column types and RPC parameter values as Mono's SqlClient reads and writes them.
using System.Numerics;
using System.Text;

namespace SqlServer;

/// <summary>A growing byte buffer holding the tokens of one reply.</summary>
class TokenWriter
{
    public readonly MemoryStream M = new();
    public void U8(int v) => M.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) => M.Write(BitConverter.GetBytes(v));
    public void I64(long v) => M.Write(BitConverter.GetBytes(v));
    public void Bytes(byte[] b) => M.Write(b);
    public void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public void Done(int token, int status, int curCmd, long count) { U8(token); U16(status); U16(curCmd); I64(count); }

    public void EnvChange(int type, string now, string before)
    {
        U8(0xE3); U16(3 + 2 * (now.Length + before.Length)); U8(type); BVarChar(now); BVarChar(before);
    }

    public void EnvChangeBytes(int type, byte[] now, byte[] before)
    {
        U8(0xE3); U16(3 + now.Length + before.Length); U8(type);
        U8(now.Length); Bytes(now); U8(before.Length); Bytes(before);
    }

    public void Error(int number, int cls, string msg, string server)
    {
        var body = new TokenWriter();
        // The ERROR token's state is always 1, its procedure name empty and its line number 1
        // here. SQL Server reports the real state, the procedure raising the error and its line.
        body.I32(number); body.U8(1); body.U8(cls); body.UsVarChar(msg); body.BVarChar(server); body.BVarChar(""); body.I32(1);
        U8(0xAA); U16((int)body.M.Length); Bytes(body.M.ToArray());
    }

    public void LoginAck(string program)
    {
        U8(0xAD); U16(1 + 4 + 1 + 2 * program.Length + 4);
        // The version fields are fixed bytes, whatever the client's login asked for. SQL Server
        // answers with the TDS version negotiated with that client and its own build.
        U8(1); Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarChar(program); Bytes(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
    }

    public void ColMetadata(IList<Col> cols)
    {
        U8(0x81); U16(cols.Count);
        // Every column goes out with user type 0 and flags 1, which marks it nullable. SQL Server
        // sets these per column from the column's real nullability, identity and other properties.
        foreach (var c in cols) { I32(0); U16(1); c.WriteType(this); BVarChar(c.Name ?? ""); }
    }

    public void ReturnValue(int ordinal, string name, Col c, object v)
    {
        U8(0xAC); U16(ordinal); BVarChar(name); U8(1); I32(0); U16(1); c.WriteType(this); c.WriteValue(this, v);
    }
}

/// <summary>The TDS type of a result column or an output parameter, and how its values go on the wire.</summary>
class Col
{
    public enum K { Int, Bit, Float, Dec, DateTime, NVar, Bin }
    public K Kind; public int Len; public int Prec, Scale; public bool Max; public string Name;

    static int DecLen(int prec) => prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17;

    /// <summary>The TDS type for a MariaDB result column, from MySqlConnector's column schema.</summary>
    public static Col From(System.Data.Common.DbColumn c)
    {
        var t = c.DataType; string dn = c.DataTypeName?.ToUpperInvariant();
        var col = new Col { Name = c.ColumnName };
        if (t == typeof(bool) || (dn == "BIT" && c.ColumnSize == 1)) col.Kind = K.Bit;
        else if (t == typeof(byte)) { col.Kind = K.Int; col.Len = 1; }
        else if (t == typeof(sbyte) || t == typeof(short)) { col.Kind = K.Int; col.Len = 2; }
        else if (t == typeof(ushort) || t == typeof(int)) { col.Kind = K.Int; col.Len = 4; }
        else if (t == typeof(uint) || t == typeof(long) || t == typeof(ulong)) { col.Kind = K.Int; col.Len = 8; }
        else if (t == typeof(float)) { col.Kind = K.Float; col.Len = 4; }
        else if (t == typeof(double)) { col.Kind = K.Float; col.Len = 8; }
        else if (t == typeof(decimal))
        {
            col.Kind = K.Dec; col.Prec = Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
            col.Scale = Math.Clamp(c.NumericScale ?? 0, 0, col.Prec);
        }
        else if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) col.Kind = K.DateTime;
        else if (t == typeof(byte[])) { col.Kind = K.Bin; col.Max = !(c.ColumnSize <= 8000); }
        else { col.Kind = K.NVar; col.Max = !(c.ColumnSize <= 4000); }
        return col;
    }

    public void WriteType(TokenWriter w)
    {
        switch (Kind)
        {
            case K.Int: w.U8(0x26); w.U8(Len); break;
            case K.Bit: w.U8(0x68); w.U8(1); break;
            case K.Float: w.U8(0x6D); w.U8(Len); break;
            case K.Dec: w.U8(0x6C); w.U8(DecLen(Prec)); w.U8(Prec); w.U8(Scale); break;
            case K.DateTime: w.U8(0x6F); w.U8(8); break;
            case K.NVar: w.U8(0xE7); w.U16(Max ? 0xFFFF : 8000); w.Bytes(TokenWriter.Collation); break;
            case K.Bin: w.U8(0xA5); w.U16(Max ? 0xFFFF : 8000); break;
        }
    }

    static readonly DateTime Epoch = new(1900, 1, 1);

    public void WriteValue(TokenWriter w, object v)
    {
        if (v is DBNull) v = null;
        if (v is DateTime d0 && d0.Year < 1753) v = null;
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        switch (Kind)
        {
            case K.Int:
                if (v == null) { w.U8(0); break; }
                long l = v is bool b0 ? (b0 ? 1 : 0) : Convert.ToInt64(v, inv);
                w.U8(Len); for (int i = 0; i < Len; i++) w.U8((int)(l >> (8 * i)));
                break;
            case K.Bit:
                if (v == null) w.U8(0); else { w.U8(1); w.U8(Convert.ToBoolean(v, inv) ? 1 : 0); }
                break;
            case K.Float:
                if (v == null) { w.U8(0); break; }
                w.U8(Len);
                if (Len == 4) w.Bytes(BitConverter.GetBytes(Convert.ToSingle(v, inv))); else w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v, inv)));
                break;
            case K.Dec:
                if (v == null) { w.U8(0); break; }
                decimal m = decimal.Round(Convert.ToDecimal(v, inv), Math.Min(Scale, 28));
                int[] bits = decimal.GetBits(m); int sc = (bits[3] >> 16) & 0xFF;
                var mag = new BigInteger((uint)bits[0]) | (new BigInteger((uint)bits[1]) << 32) | (new BigInteger((uint)bits[2]) << 64);
                mag *= BigInteger.Pow(10, Scale - sc);
                int len = DecLen(Prec); var mb = mag.ToByteArray(true, false);
                w.U8(len); w.U8(m < 0 ? 0 : 1);
                for (int i = 0; i < len - 1; i++) w.U8(i < mb.Length ? mb[i] : 0);
                break;
            case K.DateTime:
                if (v == null) { w.U8(0); break; }
                var d = v is DateTimeOffset o ? o.DateTime : Convert.ToDateTime(v, inv);
                int days = (d.Date - Epoch).Days;
                long t300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (t300 >= 300L * 86400) { days++; t300 = 0; }
                w.U8(8); w.I32(days); w.I32((int)t300);
                break;
            case K.NVar:
            case K.Bin:
                byte[] data = v == null ? null
                    : Kind == K.Bin ? (v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, inv)))
                    : Encoding.Unicode.GetBytes(v is byte[] raw ? Encoding.UTF8.GetString(raw)
                        : v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", inv).TrimEnd('.') : Convert.ToString(v, inv));
                if (!Max) { if (data == null) w.U16(0xFFFF); else { w.U16(data.Length); w.Bytes(data); } break; }
                if (data == null) { w.I64(-1); break; }
                w.I64(data.Length);
                if (data.Length > 0) { w.I32(data.Length); w.Bytes(data); }
                w.I32(0);
                break;
        }
    }
}

/// <summary>One parameter of an RPC request: its name, OUTPUT flag, type and value.</summary>
class RpcParam
{
    public string Name; public bool Output; public Col Type; public object Value; public int Ordinal;
}

/// <summary>Reads a request payload: RPC names, parameters and their typed values.</summary>
class TdsReader
{
    readonly byte[] d; public int P;
    public TdsReader(byte[] data, int pos) { d = data; P = pos; }
    public bool End => P >= d.Length;
    public int U8() => d[P++];
    public int U16() { int v = d[P] | d[P + 1] << 8; P += 2; return v; }
    public int I32() { int v = BitConverter.ToInt32(d, P); P += 4; return v; }
    public long I64() { long v = BitConverter.ToInt64(d, P); P += 8; return v; }
    public byte[] Bytes(int n) { var b = d[P..(P + n)]; P += n; return b; }
    public string Chars(int n) => Encoding.Unicode.GetString(Bytes(2 * n));
    public void SkipAllHeaders() => P += BitConverter.ToInt32(d, P);

    static Encoding Ansi => Encoding.GetEncoding(1252);

    /// <summary>Reads one RPC parameter (name, status, TYPE_INFO, value).</summary>
    public RpcParam Param()
    {
        var p = new RpcParam { Name = Chars(U8()) };
        if (p.Name.Length > 0 && p.Name[0] != '@') p.Name = "@" + p.Name;
        p.Output = (U8() & 1) != 0;
        int type = U8();
        var c = p.Type = new Col { Kind = Col.K.NVar };
        switch (type)
        {
            case 0x1F: break; // NULL type
            case 0x26: case 0x68: case 0x6D: case 0x6F:
                {
                    int max = U8(), n = U8();
                    c.Kind = type switch { 0x26 => Col.K.Int, 0x68 => Col.K.Bit, 0x6D => Col.K.Float, _ => Col.K.DateTime };
                    c.Len = max;
                    if (n == 0) break;
                    p.Value = type switch
                    {
                        0x26 => n == 1 ? (byte)U8() : n == 2 ? (short)U16() : n == 4 ? I32() : (object)I64(),
                        0x68 => U8() != 0,
                        0x6D => n == 4 ? BitConverter.ToSingle(Bytes(4)) : (object)BitConverter.ToDouble(Bytes(8)),
                        _ => DateTimeVal(n),
                    };
                    break;
                }
            case 0x6A: case 0x6C:
                {
                    U8(); c.Kind = Col.K.Dec; c.Prec = U8(); c.Scale = U8();
                    int n = U8(); if (n == 0) break;
                    bool pos = U8() == 1;
                    var mag = new BigInteger(Bytes(n - 1), true, false);
                    p.Value = (decimal)(pos ? mag : -mag) / (decimal)BigInteger.Pow(10, c.Scale);
                    break;
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int max = U16(); bool bin = type == 0xA5 || type == 0xAD;
                    if (!bin) P += 5;
                    c.Kind = bin ? Col.K.Bin : Col.K.NVar; c.Max = max == 0xFFFF;
                    byte[] b;
                    if (c.Max) b = Plp();
                    else { int n = U16(); b = n == 0xFFFF ? null : Bytes(n); }
                    if (b != null) p.Value = bin ? b : type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    break;
                }
            case 0x63: case 0x23: case 0x22:
                {
                    I32(); if (type != 0x22) P += 5;
                    c.Kind = type == 0x22 ? Col.K.Bin : Col.K.NVar; c.Max = true;
                    int n = I32(); if (n == -1) break;
                    var b = Bytes(n);
                    p.Value = type == 0x22 ? b : type == 0x63 ? Encoding.Unicode.GetString(b) : Ansi.GetString(b);
                    break;
                }
            // A parameter of any other type, such as uniqueidentifier (0x24) or date (0x28), fails
            // here with error 8016, whereas SQL Server accepts these types.
            default: throw new TdsError(8016, $"The incoming RPC parameter {p.Name} has an unsupported data type 0x{type:X2}.");
        }
        return p;
    }

    byte[] Plp()
    {
        long total = I64(); if (total == -1) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
        return ms.ToArray();
    }

    object DateTimeVal(int n)
    {
        if (n == 4) { int days = U16(), mins = U16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(mins); }
        int dd = I32(); uint t = (uint)I32();
        return new DateTime(1900, 1, 1).AddDays(dd).AddTicks((long)Math.Round(t * (double)TimeSpan.TicksPerSecond / 300));
    }
}

/// <summary>An error to send back in an ERROR token with SQL Server's number.</summary>
class TdsError : Exception
{
    public readonly int Number;
    public TdsError(int number, string message) : base(message) { Number = number; }
}

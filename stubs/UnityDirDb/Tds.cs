// UnityDirDb stand-in, wire format: the part of TDS 7.4 that Mono 6.8's System.Data.SqlClient sends and reads, for the
// server (Server.cs) that replaces the product's SQL Server directory database when the tool runs on Linux.
// Integers are little-endian except where noted (packet header, LOGINACK version).
using System.Globalization;
using System.Text;

/// <summary>A TYPE_INFO: the type byte and its (maximum) length in bytes; 0xFFFF on a variable type means PLP ((max)).</summary>
readonly record struct Ty(byte Code, int Len)
{
    public bool IsVar => Code is 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD;
    public bool HasCollation => Code is 0xE7 or 0xA7 or 0xEF or 0xAF;
    public bool Writable => IsVar || Code is 0x26 or 0x68 or 0x24 or 0x6D or 0x6F;

    /// <summary>How a value of this CLR type goes out: always the nullable variants (INTN, BITN...), which need the
    /// column's nullable flag (the client reads the fixed type when the flag is clear).</summary>
    public static Ty Of(Type t, int maxLen) =>
        t == typeof(Guid) ? new(0x24, 16) : t == typeof(int) ? new(0x26, 4) : t == typeof(short) ? new(0x26, 2)
        : t == typeof(long) ? new(0x26, 8) : t == typeof(byte) ? new(0x26, 1) : t == typeof(bool) ? new(0x68, 1)
        : t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? new(0x6D, 8)
        : t == typeof(DateTime) ? new(0x6F, 8) : t == typeof(byte[]) ? new(0xA5, maxLen > 8000 ? 0xFFFF : 8000)
        : new(0xE7, maxLen > 4000 ? 0xFFFF : 8000);
}

/// <summary>An RPC parameter as the client sent it. Status: 0x01 by reference (OUTPUT), 0x02 default value.</summary>
sealed class Param { public string Name; public byte Status; public Ty Type; public object Value; }

/// <summary>Reads the payload of one client message.</summary>
sealed class TdsReader(byte[] data)
{
    static readonly DateTime Epoch = new(1900, 1, 1);
    public readonly byte[] Data = data;
    int p;
    public bool More => p < Data.Length;
    public byte U8() => Data[p++];
    public ushort U16() { p += 2; return BitConverter.ToUInt16(Data, p - 2); }
    public int I32() { p += 4; return BitConverter.ToInt32(Data, p - 4); }
    public long I64() { p += 8; return BitConverter.ToInt64(Data, p - 8); }
    public byte[] Bytes(int n) { p += n; return Data[(p - n)..p]; }
    public string Str(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public void SkipHeaders() => p = BitConverter.ToInt32(Data, 0); // ALL_HEADERS starts with its total length
    public string Rest() => Encoding.Unicode.GetString(Data, p, Data.Length - p);

    byte[] Plp()
    {
        if (I64() == -1) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0;) ms.Write(Bytes(n));
        return ms.ToArray();
    }

    public Param Param()
    {
        var prm = new Param { Name = Str(U8()), Status = U8() };
        (prm.Type, prm.Value) = Typed();
        return prm;
    }

    static DateTime Date(byte[] b) =>
        Epoch.AddDays(BitConverter.ToInt32(b)).AddTicks(BitConverter.ToUInt32(b, 4) * TimeSpan.TicksPerSecond / 300);

    (Ty, object) Typed()
    {
        byte c = U8();
        switch (c)
        {
            case 0x30: return (new(0x26, 1), U8());
            case 0x32: return (new(0x68, 1), U8() != 0);
            case 0x34: return (new(0x26, 2), (short)U16());
            case 0x38: return (new(0x26, 4), I32());
            case 0x7F: return (new(0x26, 8), I64());
            case 0x3E: return (new(0x6D, 8), BitConverter.ToDouble(Bytes(8)));
            case 0x3D: return (new(0x6F, 8), Date(Bytes(8)));
            case 0x26: case 0x68: case 0x24: case 0x6D: case 0x6F:
            {
                var t = new Ty(c, U8());
                int n = U8();
                if (n == 0) return (t, null);
                var b = Bytes(n);
                return (t, c switch
                {
                    0x26 => n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) },
                    0x68 => b[0] != 0,
                    0x24 => new Guid(b),
                    0x6D => n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                    _ => Date(b),
                });
            }
            case 0x6A: case 0x6C:
            {
                U8(); U8(); byte scale = U8();
                int n = U8();
                if (n == 0) return (new(0x6C, 17), null);
                var b = Bytes(n);
                var mag = new byte[16];
                Array.Copy(b, 1, mag, 0, Math.Min(n - 1, 12));
                return (new(0x6C, 17), new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4),
                    BitConverter.ToInt32(mag, 8), b[0] == 0, scale));
            }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
            {
                var t = new Ty(c, U16());
                if (t.HasCollation) Bytes(5);
                byte[] b = t.Len == 0xFFFF ? Plp() : U16() is var n && n != 0xFFFF ? Bytes(n) : null;
                return (t, b == null ? null : !t.HasCollation ? b
                    : c is 0xE7 or 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b));
            }
            // Any other type code ends the request with this exception; SQL Server itself also
            // takes parameters of further types, such as date, time, datetime2 and money.
            default: throw new NotSupportedException($"The UnityDirDb stand-in does not take parameters of TDS type 0x{c:X2}.");
        }
    }
}

/// <summary>Builds the reply tokens of one request, then cuts them into packets.</summary>
sealed class TdsWriter
{
    /// <summary>
    /// Every character column and the collation ENVCHANGE use this one collation, whereas SQL
    /// Server sends each column's own collation.
    /// </summary>
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34]; // SQL_Latin1_General_CP1_CI_AS
    static readonly DateTime Epoch = new(1900, 1, 1);
    readonly MemoryStream m = new();
    readonly BinaryWriter w;
    public TdsWriter() => w = new BinaryWriter(m);

    void B(byte b) => w.Write(b);
    void BVar(string s) { s = s.Length > 128 ? s[..128] : s; B((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

    void Token(byte token, Action body)
    {
        B(token);
        long at = m.Position;
        w.Write((ushort)0);
        body();
        long end = m.Position;
        m.Position = at;
        w.Write((ushort)(end - at - 2));
        m.Position = end;
    }

    public void Raw(byte[] b) => w.Write(b);
    public void Done(byte token, int status, long rows, byte cmd = 0xC1) { B(token); w.Write((ushort)status); w.Write((ushort)cmd); w.Write(rows); }
    public void ReturnStatus(int s) { B(0x79); w.Write(s); }
    public void EnvChange(byte type, string now, string old) => Token(0xE3, () => { B(type); BVar(now); BVar(old); });
    public void EnvChange(byte type, byte[] now, byte[] old) =>
        Token(0xE3, () => { B(type); B((byte)now.Length); w.Write(now); B((byte)old.Length); w.Write(old); });
    public void Collate() => EnvChange(7, Collation, []);

    /// <summary>ERROR (class 11 and up: a SqlException) or INFO.</summary>
    public void Message(int number, byte cls, string text) => Token(cls > 10 ? (byte)0xAA : (byte)0xAB, () =>
    {
        w.Write(number); B(1); B(cls);
        w.Write((ushort)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
        BVar("UnityDirDb"); BVar(""); w.Write(1);
    });

    /// <summary>TDS 7.4, version 13.0.4096 (what SqlConnection.ServerVersion shows).</summary>
    public void LoginAck() => Token(0xAD, () => { B(1); w.Write(new byte[] { 0x74, 0, 0, 4 }); BVar("UnityDirDb stand-in"); w.Write(new byte[] { 13, 0, 0x10, 0 }); });

    public void ColMetadata(string[] names, Ty[] types)
    {
        B(0x81); w.Write((ushort)names.Length);
        for (int i = 0; i < names.Length; i++) { w.Write(0); w.Write((ushort)1); TypeInfo(types[i]); BVar(names[i]); }
    }

    public void Row(Ty[] types, object[] row) { B(0xD1); for (int i = 0; i < types.Length; i++) Value(types[i], row[i]); }

    public void ReturnValue(ushort ordinal, string name, Ty t, object v)
    {
        B(0xAC); w.Write(ordinal); BVar(name); B(1); w.Write(0); w.Write((ushort)9); TypeInfo(t); Value(t, v);
    }

    void TypeInfo(Ty t)
    {
        B(t.Code);
        if (!t.IsVar) { B((byte)t.Len); return; }
        w.Write((ushort)t.Len);
        if (t.HasCollation) w.Write(Collation);
    }

    static string Str(object v) => v is bool b ? (b ? "1" : "0") : Convert.ToString(v, CultureInfo.InvariantCulture);

    void Value(Ty t, object v)
    {
        bool isNull = v is null or DBNull;
        if (!t.IsVar)
        {
            if (isNull) { B(0); return; }
            B((byte)t.Len);
            switch (t.Code)
            {
                case 0x26: long x = Convert.ToInt64(v); for (int i = 0; i < t.Len; i++) B((byte)(x >> 8 * i)); break;
                case 0x68: B(Convert.ToBoolean(v) ? (byte)1 : (byte)0); break;
                case 0x24: w.Write((v is Guid g ? g : Guid.Parse(Str(v))).ToByteArray()); break;
                case 0x6D: w.Write(Convert.ToDouble(v)); break;
                default:
                    var d = Convert.ToDateTime(v);
                    w.Write((d.Date - Epoch).Days); w.Write((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                    break;
            }
            return;
        }
        byte[] b = isNull ? null : !t.HasCollation ? v as byte[] ?? Encoding.UTF8.GetBytes(Str(v))
            : t.Code is 0xE7 or 0xEF ? Encoding.Unicode.GetBytes(Str(v)) : Encoding.Latin1.GetBytes(Str(v));
        if (t.Len != 0xFFFF) { w.Write(b == null ? (ushort)0xFFFF : (ushort)b.Length); if (b != null) w.Write(b); return; }
        if (b == null) { w.Write(-1L); return; }
        w.Write((long)b.Length);
        if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
        w.Write(0);
    }

    /// <summary>The tokens written so far as reply packets (type 4; status 1 on the last one), and a fresh start.</summary>
    public byte[] Packets(int size)
    {
        var data = m.ToArray();
        m.SetLength(0);
        var o = new MemoryStream();
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(size - 8, data.Length - off);
            bool last = off + n >= data.Length;
            // The header's SPID bytes are always zero here; SQL Server puts the session's SPID
            // there.
            o.Write([4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0]);
            o.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        return o.ToArray();
    }
}

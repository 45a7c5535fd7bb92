// UnityDirDb stand-in: replaces the product's SQL Server directory database "UnityDirDb" so that the Bulk Administration
// Manager runs on Linux. A small TDS 7.4 server (127.0.0.1:14330; SQL login bam/bam) that hands every SQL batch,
// sp_executesql and stored-procedure call to PostgreSQL 15 (database unitydirdb, made from schema.sql and seed.sql),
// with one thread and one autocommit PostgreSQL connection per client connection. See README.md.
using System.Collections.Concurrent;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    public static readonly string Pg = Environment.GetEnvironmentVariable("BAM_PG")
        ?? "Host=127.0.0.1;Port=5432;Database=unitydirdb;Username=bam;Password=bam";
    public static readonly bool Trace = Environment.GetEnvironmentVariable("BAM_TDS_TRACE") == "1";

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0])
            : int.TryParse(Environment.GetEnvironmentVariable("BAM_TDS_PORT"), out var p) ? p : 14330;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"UnityDirDb stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class TdsError(int number, string message) : Exception(message) { public int Number => number; }

/// <summary>One client connection.</summary>
sealed class Session(TcpClient tcp)
{
    /// <summary>
    /// Only this one fixed SQL login is accepted, whereas SQL Server checks a login against its own
    /// catalog.
    /// </summary>
    const string User = "bam", Password = "bam";
    // PRELOGIN reply: version 13.0.4001, encryption not supported, no MARS
    static readonly byte[] PreloginReply = [0, 0, 0x1A, 0, 6, 1, 0, 0x20, 0, 1, 2, 0, 0x21, 0, 1, 3, 0, 0x22, 0, 0,
        4, 0, 0x22, 0, 1, 0xFF, 0x0D, 0, 0x0F, 0xA1, 0, 0, 2, 0, 0];
    // result column names come back from PostgreSQL in lower case; give them the T-SQL spelling when it is known
    static ConcurrentDictionary<string, string> names;
    readonly NetworkStream ns = tcp.GetStream();
    readonly TdsWriter o = new();
    NpgsqlConnection pg;
    int packetSize = 4096;

    public void Run()
    {
        try
        {
            while (Read() is (byte type, byte[] data))
            {
                var r = new TdsReader(data);
                bool go = true;
                switch (type)
                {
                    case 0x12: o.Raw(PreloginReply); break;
                    case 0x10: go = Login(r); break;
                    case 0x01: r.SkipHeaders(); var sql = r.Rest(); Guard(false, () => Query(sql, [], false)); break;
                    case 0x03: Guard(true, () => Rpc(r)); break;
                    // Nothing is cancelled here, because each request runs to its end before the
                    // next packet is read; SQL Server would stop the batch that is still running.
                    case 0x06: o.Done(0xFD, 0x20, 0); break; // attention: acknowledge
                    default: o.Message(50000, 16, $"Unsupported TDS message type 0x{type:X2}"); o.Done(0xFD, 2, 0); break;
                }
                ns.Write(o.Packets(packetSize));
                if (!go) break;
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { pg?.Dispose(); tcp.Dispose(); }
    }

    (byte, byte[])? Read()
    {
        var body = new MemoryStream();
        var h = new byte[8];
        byte type = 0;
        for (bool first = true; ; first = false)
        {
            try { ns.ReadExactly(h); } catch (EndOfStreamException) { return null; }
            if (first) type = h[0];
            var b = new byte[((h[2] << 8) | h[3]) - 8];
            ns.ReadExactly(b);
            body.Write(b);
            if ((h[1] & 1) != 0) return (type, body.ToArray());
        }
    }

    static NpgsqlConnection OpenPg()
    {
        var c = new NpgsqlConnection(Program.Pg);
        c.Open();
        return c;
    }

    bool Login(TdsReader r)
    {
        var d = r.Data;
        packetSize = Math.Clamp(BitConverter.ToInt32(d, 8), 512, 32767);
        string Field(int at, bool password = false)
        {
            int off = BitConverter.ToUInt16(d, at), n = BitConverter.ToUInt16(d, at + 2) * 2;
            var b = d[off..(off + n)];
            if (password) for (int i = 0; i < n; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)((x << 4 | x >> 4) & 0xFF); }
            return Encoding.Unicode.GetString(b);
        }
        string user = Field(40), password = Field(44, true), db = Field(68);
        if (!user.Equals(User, StringComparison.OrdinalIgnoreCase) || password != Password)
        {
            o.Message(18456, 14, $"Login failed for user '{user}'.");
            o.Done(0xFD, 2, 0);
            return false;
        }
        try { pg = OpenPg(); LoadNames(); }
        catch (Exception e)
        {
            o.Message(4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed. ({e.Message})");
            o.Done(0xFD, 2, 0);
            return false;
        }
        // Any database name in the login is accepted and echoed back, and every query goes to the
        // one PostgreSQL database of the connection string; SQL Server would refuse an unknown
        // database with error 4060.
        o.EnvChange(1, db.Length > 0 ? db : "UnityDirDb", "master");
        o.Collate();
        o.LoginAck();
        o.EnvChange(4, packetSize.ToString(), "4096");
        o.Done(0xFD, 0, 0);
        return true;
    }

    void LoadNames()
    {
        if (names != null) return;
        var d = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var n in ("FullName Value MailboxStoreType MessageCount Object_UserObjectId Object_DistributionListObjectId " +
            "Object_PersonalGroupObjectId Object_ContactObjectId DistributionListObjectId MemberUserObjectId").Split(' '))
            d[n] = n;
        using var cmd = new NpgsqlCommand("SELECT DISTINCT unnest(proargnames) FROM pg_proc WHERE proname LIKE 'csp%'", pg);
        using var r = cmd.ExecuteReader();
        while (r.Read()) d.TryAdd(r.GetString(0), r.GetString(0));
        names = d;
    }

    /// <summary>Runs one request; any failure becomes an ERROR token (class 16: a SqlException) and the connection goes on.</summary>
    void Guard(bool proc, Action a)
    {
        try { a(); }
        catch (Exception e) when (e is not IOException)
        {
            var text = e is PostgresException p ? p.MessageText : e.Message;
            if (Program.Trace || e is not (PostgresException or TdsError)) Console.WriteLine($"error: {e}");
            // Errors other than TdsError carry number 50000 and class 16, whatever PostgreSQL
            // reported, so a client cannot tell failures apart by SqlException.Number as it can
            // against SQL Server.
            o.Message(e is TdsError t ? t.Number : 50000, 16, text);
            o.Done(proc ? (byte)0xFE : (byte)0xFD, 2, 0);
            if (pg?.FullState.HasFlag(ConnectionState.Broken) == true) { pg.Dispose(); pg = OpenPg(); }
        }
    }

    /// <summary>A value for PostgreSQL. Strings and NULLs go untyped so that PostgreSQL types them from the context
    /// (citext or uuid columns...); typed = true (when the context says nothing) makes them citext / the TDS type.</summary>
    static NpgsqlParameter Bind(string name, Param prm, bool typed = false)
    {
        var v = prm.Value;
        var p = new NpgsqlParameter { Value = v switch { null => DBNull.Value, byte b => (short)b, _ => v } };
        if (name != null) p.ParameterName = name;
        if (v is null or string)
            p.NpgsqlDbType = !typed ? NpgsqlDbType.Unknown : prm.Type.Code switch
            {
                0x26 => prm.Type.Len == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer, 0x68 => NpgsqlDbType.Boolean,
                0x24 => NpgsqlDbType.Uuid, 0x6D => NpgsqlDbType.Double, 0x6F => NpgsqlDbType.Timestamp,
                0x6C => NpgsqlDbType.Numeric, 0xA5 or 0xAD => NpgsqlDbType.Bytea, _ => NpgsqlDbType.Citext,
            };
        return p;
    }

    /// <summary>A SQL text, as a batch or through sp_executesql (@name placeholders bound by Npgsql).</summary>
    void Query(string sql, IEnumerable<Param> ps, bool inProc)
    {
        if (Program.Trace) Console.WriteLine($"sql: {sql}");
        NpgsqlDataReader Execute(bool typed)
        {
            var cmd = new NpgsqlCommand(sql, pg);
            foreach (var p in ps) cmd.Parameters.Add(Bind(p.Name.TrimStart('@'), p, typed));
            return cmd.ExecuteReader();
        }
        NpgsqlDataReader r;
        try { r = Execute(false); }
        catch (PostgresException e) when (e.SqlState == "42P18") { r = Execute(true); } // "could not determine data type"
        long n;
        using (r) { Results(r, inProc, sql); r.Close(); n = r.RecordsAffected; }
        if (n >= 0) o.Done(inProc ? (byte)0xFF : (byte)0xFD, 0x11, n, 0xC5);
        if (inProc) { o.ReturnStatus(0); o.Done(0xFE, 0, 0); }
        else o.Done(0xFD, 0, 0);
    }

    /// <summary>Sends every result set of the reader; rows are read first so that string columns get the right size.</summary>
    void Results(NpgsqlDataReader r, bool inProc, string sql)
    {
        do
        {
            int n = r.FieldCount;
            if (n == 0) continue;
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(row);
            }
            var types = new Ty[n];
            var labels = new string[n];
            for (int i = 0; i < n; i++)
            {
                int max = rows.Select(x => x[i] switch { string s => s.Length, byte[] b => b.Length, _ => 0 }).DefaultIfEmpty().Max();
                types[i] = Ty.Of(r.GetFieldType(i), max);
                labels[i] = Label(r.GetName(i), sql);
            }
            o.ColMetadata(labels, types);
            foreach (var row in rows) o.Row(types, row);
            o.Done(inProc ? (byte)0xFF : (byte)0xFD, 0x11, rows.Count);
        } while (r.NextResult());
    }

    static string Label(string name, string sql)
    {
        // PostgreSQL folds unquoted names to lower case, so a column takes the spelling the query
        // text gives it, else the known spelling from LoadNames, else the lower-case name.
        var m = Regex.Match(sql, $@"(?<![\w@""]){Regex.Escape(name)}(?!\w)", RegexOptions.IgnoreCase);
        return m.Success ? m.Value : names.TryGetValue(name, out var s) ? s : name;
    }

    void Rpc(TdsReader r)
    {
        r.SkipHeaders();
        int len = r.U16();
        string name = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Str(len);
        r.U16(); // option flags
        var ps = new List<Param>();
        while (r.More) ps.Add(r.Param());
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            Query(ps[0].Value as string ?? "", ps.Skip(2), true);
        else
            Proc(name, ps);
    }

    /// <summary>A stored procedure: the PostgreSQL function of that name (any case, schema and brackets dropped), its
    /// arguments bound by name; INOUT arguments come back as RETURNVALUE tokens, a set-returning one as a result set.</summary>
    void Proc(string name, List<Param> ps)
    {
        if (Program.Trace) Console.WriteLine($"rpc: {name} {string.Join(", ", ps.Select(p => $"{p.Name}={p.Value}"))}");
        string fn = name.Split('.')[^1].Trim('[', ']', ' ').ToLowerInvariant();
        var args = new List<(string Name, bool Out, string Type)>();
        using (var c = new NpgsqlCommand("SELECT \"PARAMETER_NAME\", \"PARAMETER_TYPE\", \"PG_TYPE\" FROM sp_procedure_params_100_managed($1)", pg))
        {
            c.Parameters.Add(new NpgsqlParameter { Value = fn });
            using var q = c.ExecuteReader();
            bool found = false;
            while (q.Read() && (found = true)) if (q.GetInt16(1) != 4) args.Add((q.GetString(0)[1..], q.GetInt16(1) == 2, q.GetString(2)));
            if (!found) throw new TdsError(2812, $"Could not find stored procedure '{name}'.");
        }
        using var cmd = new NpgsqlCommand { Connection = pg };
        var call = new StringBuilder($"SELECT * FROM \"{fn}\"(");
        foreach (var p in ps.Where(p => (p.Status & 2) == 0))
        {
            var a = args.Find(x => x.Name.Equals(p.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
            if (a.Name == null) throw new TdsError(8145, $"{p.Name} is not a parameter for procedure {name}.");
            cmd.Parameters.Add(Bind(null, p));
            call.Append(cmd.Parameters.Count > 1 ? ", " : "").Append($"\"{a.Name}\" => ${cmd.Parameters.Count}::{a.Type}");
        }
        cmd.CommandText = call.Append(')').ToString();
        var outs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        using (var r = cmd.ExecuteReader())
        {
            if (args.Any(a => a.Out))
            {
                if (r.Read()) for (int i = 0; i < r.FieldCount; i++) outs[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
            }
            else if (!(r.FieldCount == 1 && r.GetDataTypeName(0) == "void")) Results(r, true, "");
        }
        // The return status is always 0, whatever the function did, whereas SQL Server sends the
        // procedure's RETURN value.
        o.ReturnStatus(0);
        ushort ordinal = 0;
        foreach (var p in ps.Where(p => (p.Status & 1) != 0))
        {
            // An output parameter that the function's row does not name comes back with the value
            // the client sent.
            var v = outs.TryGetValue(p.Name.TrimStart('@'), out var x) ? x : p.Value;
            o.ReturnValue(ordinal++, p.Name, p.Type.Writable ? p.Type : Ty.Of(v?.GetType() ?? typeof(int), 0), v);
        }
        o.Done(0xFE, 0, 0);
    }
}

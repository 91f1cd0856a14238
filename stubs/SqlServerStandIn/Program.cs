// SqlServerStandIn: a stand-in for Microsoft SQL Server. It speaks TDS 7.4 (no TLS) to the apps' System.Data.SqlClient
// and runs their T-SQL on PostgreSQL after a small T-SQL -> PostgreSQL rewrite (class Tsql).
// SQL Server 替身：用 TDS 协议接待 SqlClient，把语句改写后交给 PostgreSQL 执行。
// Usage: SqlServerStandIn [--port 14330] [--pg "Host=..;Port=..;Username=..;Password=.."] [--init db=script.sql]...
//   --init: if PostgreSQL database db does not exist, create it and run the T-SQL script (split on GO lines) through Tsql.
//   The LOGIN7 database name picks the PostgreSQL database. Prints "listening" when ready.
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

// Each connection runs on its own thread until the client hangs up. Callers can notice differences
// from SQL Server in the statement rewrite, in the parameter and column types, and in the error
// numbers.
Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = 14330;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--pg") Pg.Base = args[i + 1];
    else if (args[i] == "--init") { var kv = args[i + 1].Split('=', 2); Pg.Init(kv[0], kv[1]); }
    else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
}
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("listening");
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true; // a packet's header and body go out in two writes: don't let Nagle hold the body back
    new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
}

static class Pg
{
    public static string Base = "Host=127.0.0.1;Port=5432;Username=forum;Password=forum";

    // DateStyle ISO, MDY: culture strings like '12/14/2026 1:05:01 PM' and '2026/12/14 13:05:01' parse as timestamps
    public static NpgsqlConnection Open(string db)
    {
        var b = new NpgsqlConnectionStringBuilder(Base) { Database = db, Options = "-c DateStyle=ISO,MDY" };
        var c = new NpgsqlConnection(b.ConnectionString);
        c.Open();
        return c;
    }

    public static void Init(string db, string file)
    {
        using (var c = Open("postgres"))
        {
            using var q = new NpgsqlCommand("select 1 from pg_database where datname=@d", c);
            q.Parameters.AddWithValue("d", db);
            if (q.ExecuteScalar() != null) return;
            new NpgsqlCommand($"create database \"{db}\" encoding 'UTF8' template template0", c).ExecuteNonQuery();
        }
        try
        {
            using var c = Open(db);
            foreach (var chunk in Regex.Split(File.ReadAllText(file), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                if (chunk.Trim().Length > 0) new NpgsqlCommand(Tsql.Translate(chunk), c).ExecuteNonQuery();
        }
        catch
        {
            NpgsqlConnection.ClearAllPools();
            using var c = Open("postgres");
            new NpgsqlCommand($"drop database if exists \"{db}\"", c).ExecuteNonQuery();
            throw;
        }
    }
}

// Just enough T-SQL -> PostgreSQL: TOP n -> LIMIT n, isnull, getdate(), datediff, INSERT without INTO, N'..', DDL types.
static class Tsql
{
    static List<string> Lex(string s)
    {
        var t = new List<string>();
        for (int i = 0, j; i < s.Length; i = j)
        {
            char c = s[i];
            j = i + 1;
            if ((c == 'N' || c == 'n') && j < s.Length && s[j] == '\'') continue; // N'..' -> '..'
            if (c == '\'' || c == '"')
            {
                for (; j < s.Length; j++)
                    if (s[j] == c) { if (j + 1 < s.Length && s[j + 1] == c) j++; else { j++; break; } }
            }
            else if (c == '-' && j < s.Length && s[j] == '-') { while (j < s.Length && s[j] != '\n') j++; }
            else if (c == '/' && j < s.Length && s[j] == '*') { int e = s.IndexOf("*/", j + 1); j = e < 0 ? s.Length : e + 2; }
            else if (char.IsLetterOrDigit(c) || c is '_' or '@' or '#')
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] is '_' or '@' or '#' or '$')) j++;
            else if (char.IsWhiteSpace(c))
                while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
            t.Add(s[i..j]);
        }
        return t;
    }

    static bool Blank(string s) => char.IsWhiteSpace(s[0]) || s.StartsWith("--") || s.StartsWith("/*");

    static int Next(List<string> t, int i)
    {
        do i++; while (i < t.Count && Blank(t[i]));
        return i;
    }

    static void Flush(StringBuilder o, Stack<(int depth, string n)> limits, int depth)
    {
        while (limits.Count > 0 && limits.Peek().depth >= depth) o.Append("\nLIMIT " + limits.Pop().n);
    }

    public static string Translate(string sql)
    {
        var t = Lex(sql);
        var o = new StringBuilder();
        var limits = new Stack<(int depth, string n)>();
        int depth = 0;
        string prev = ";";
        bool ddl = false;
        for (int i = 0; i < t.Count; i++)
        {
            string s = t[i], w = s.ToLowerInvariant();
            if (Blank(s)) { o.Append(s); continue; }
            int nx = Next(t, i);
            string next = nx < t.Count ? t[nx].ToLowerInvariant() : "";
            if (prev == ";") ddl = w is "create" or "alter";
            if (w == "(") depth++;
            else if (w == ")") { Flush(o, limits, depth); depth--; }
            else if (w == ";") Flush(o, limits, 0);

            // TOP is rewritten only when a literal number follows it. It becomes a LIMIT that is
            // written out at the matching close parenthesis or semicolon. SQL Server also accepts
            // TOP (expression), which passes through here unchanged.
            if (w == "top" && prev is "select" or "distinct" && next.Length > 0 && char.IsDigit(next[0]))
            {
                limits.Push((depth, next));
                i = nx;
                continue;
            }
            if (w == "isnull" && next == "(") s = "coalesce";
            else if (w == "getdate" && next == "(")
            {
                // SQL Server's getdate() is the server machine's local time, as the apps' DateTime.Now
                s = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'::timestamp";
                i = t.IndexOf(")", nx);
            }
            else if (w == "datediff" && next == "(")
            {
                var a = new List<string> { "" };
                int d = 0, j = nx + 1;
                for (; j < t.Count && !(t[j] == ")" && d == 0); j++)
                {
                    if (t[j] == "," && d == 0) { a.Add(""); continue; }
                    if (t[j] == "(") d++;
                    if (t[j] == ")") d--;
                    a[^1] += t[j];
                }
                // The elapsed seconds are divided and then floored. Only minute, hour and day are
                // scaled; any other unit counts seconds. SQL Server counts boundaries crossed, so
                // datediff(day, '23:59', '00:01' of the next day) is 1 there but 0 here.
                int div = a[0].Trim().ToLowerInvariant() switch { "mi" or "n" or "minute" => 60, "hh" or "hour" => 3600, "dd" or "d" or "day" => 86400, _ => 1 };
                s = $"floor(extract(epoch from ({Translate(a[2])}) - ({Translate(a[1])}))/{div})::int";
                i = j;
            }
            else if (w == "insert" && next != "into") s = "insert into";
            else if (ddl && w == "identity") { s = "generated by default as identity"; if (next == "(") i = t.IndexOf(")", nx); }
            else if (ddl) s = w switch
            {
                "nvarchar" or "nchar" or "varchar" or "char" => "varchar",
                "ntext" or "text" => "text",
                "datetime" => "timestamp(3)",
                "smalldatetime" => "timestamp(0)",
                _ => s
            };
            o.Append(s);
            prev = w;
        }
        Flush(o, limits, 0);
        return o.ToString();
    }
}

// Token stream writer (little-endian, strings UTF-16)
class Out
{
    readonly MemoryStream ms = new();
    readonly BinaryWriter w;
    public Out() => w = new BinaryWriter(ms);
    public void B(int b) => w.Write((byte)b);
    public void U16(int v) => w.Write((ushort)v);
    public void I32(int v) => w.Write(v);
    public void U64(ulong v) => w.Write(v);
    public void Bytes(byte[] b) => w.Write(b);
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void Token(int tok, Action<Out> body) { var t = new Out(); body(t); var b = t.ToArray(); B(tok); U16(b.Length); Bytes(b); }
    public void Env(int type, string now, string old) => Token(0xE3, t => { t.B(type); t.BVar(now); t.BVar(old); });
    public void Done(int status, int cmd, long count) { B(0xFD); U16(status); U16(cmd); w.Write(count); }
    public void Fail(int number, string msg)
    {
        if (msg.Length > 4000) msg = msg[..4000];
        Token(0xAA, t => { t.I32(number); t.B(1); t.B(16); t.U16(msg.Length); t.Bytes(Encoding.Unicode.GetBytes(msg)); t.BVar("STANDIN"); t.BVar(""); t.I32(1); });
        Done(2, 0, 0);
    }
    public void DateTime(DateTime d)
    {
        I32((d.Date - new DateTime(1900, 1, 1)).Days);
        w.Write((uint)Math.Min(25919999, Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3)));
    }
    public byte[] ToArray() { w.Flush(); return ms.ToArray(); }
}

class Session(TcpClient client)
{
    // Chinese_PRC_CI_AS: LCID 0x0804, flags ignore case/kana/width; the client then encodes char/varchar/text in code page 936
    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    static readonly Encoding Gbk = Encoding.GetEncoding(936);
    readonly Stream s = client.GetStream();
    NpgsqlConnection? pg;
    string db = "postgres";
    int packetSize = 4096;

    public void Run()
    {
        try
        {
            for (byte[]? m; (m = Read(out byte type)) != null;)
            {
                var o = new Out();
                int size = packetSize;
                switch (type)
                {
                    case 0x12: Prelogin(o); break;
                    case 0x10: size = Login(m, o); break;
                    case 0x01: { int h = BitConverter.ToInt32(m, 0); Execute(Encoding.Unicode.GetString(m, h, m.Length - h), null, o); break; }
                    case 0x03: Rpc(m, o); break;
                    case 0x06: o.Done(0x20, 0, 0); break; // attention: we are never busy, just acknowledge
                    default: o.Fail(50000, $"TDS message type {type} is not supported by the stand-in"); break;
                }
                Send(o.ToArray());
                if (size == 0) break;
                packetSize = size;
            }
        }
        catch (IOException) { }
        finally { pg?.Dispose(); client.Dispose(); }
    }

    byte[]? Read(out byte type)
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        type = 0;
        try
        {
            while (true)
            {
                s.ReadExactly(h); // status bits other than EOM (e.g. 0x08 RESETCONNECTION) need nothing here
                type = h[0];
                var body = new byte[(h[2] << 8 | h[3]) - 8];
                s.ReadExactly(body);
                ms.Write(body);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }
        catch (EndOfStreamException) { return null; }
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, id = 1;
        for (int off = 0; ; off += max)
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n >= data.Length;
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
            s.Write(data, off, n);
            if (last) break;
        }
    }

    static void Prelogin(Out o)
    {
        // options VERSION, ENCRYPTION (0x02 = NOT_SUP: no TLS at all), INSTOPT, MARS; then their data from offset 21
        o.Bytes(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0x0C, 0x38, 0, 0, 2, 0, 0 });
    }

    // Any login is accepted. Returns the packet size to use from now on, 0 to hang up.
    int Login(byte[] m, Out o)
    {
        int size = Math.Clamp(BitConverter.ToInt32(m, 8), 512, 32767);
        int off = BitConverter.ToUInt16(m, 68), len = BitConverter.ToUInt16(m, 70);
        if (len > 0) db = Encoding.Unicode.GetString(m, off, len * 2);
        try { pg = Pg.Open(db); }
        catch (Exception e) { o.Fail(4060, $"Cannot open database \"{db}\" requested by the login. {e.Message}"); return 0; }
        o.Env(1, db, "master");
        o.Token(0xE3, t => { t.B(7); t.B(5); t.Bytes(Collation); t.B(0); });
        o.Token(0xAD, t => { t.B(1); t.Bytes(new byte[] { 0x74, 0, 0, 4 }); t.BVar("Microsoft SQL Server"); t.Bytes(new byte[] { 11, 0, 0x0C, 0x38 }); });
        o.Env(4, size.ToString(), packetSize.ToString());
        o.Done(0, 0, 0);
        return size;
    }

    // RPC: only sp_executesql (ProcID 10 or by name): @stmt, @params, then the parameters
    void Rpc(byte[] m, Out o)
    {
        int p = BitConverter.ToInt32(m, 0), nl = BitConverter.ToUInt16(m, p);
        p += 2;
        string proc = nl == 0xFFFF ? (BitConverter.ToUInt16(m, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(m, p)) : Encoding.Unicode.GetString(m, p, nl * 2);
        p += (nl == 0xFFFF ? 2 : nl * 2) + 2; // + option flags
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && !proc.Equals("sys.sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            o.Fail(2812, $"Could not find stored procedure '{proc}'.");
            return;
        }
        var vals = new List<object>();
        var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        try
        {
            while (p < m.Length && m[p] < 0x80)
            {
                int n = m[p++];
                string name = Encoding.Unicode.GetString(m, p, n * 2);
                p += n * 2;
                bool isDefault = (m[p++] & 2) != 0; // a C# null Value is sent as "default": not supplied
                var v = Value(m, ref p);
                if (vals.Count < 2) vals.Add(v);
                else if (!isDefault) ps[name] = v;
            }
        }
        catch (NotSupportedException e) { o.Fail(50000, e.Message); return; }
        string stmt = vals.Count > 0 ? vals[0] as string ?? "" : "", decl = vals.Count > 1 ? vals[1] as string ?? "" : "";
        foreach (Match d in Regex.Matches(decl, @"@[\w@#$]+"))
            if (!ps.ContainsKey(d.Value))
            {
                o.Fail(8178, $"The parameterized query '({decl}){stmt}' expects the parameter '{d.Value}', which was not supplied.");
                return;
            }
        Execute(stmt, ps, o);
    }

    static object Value(byte[] m, ref int p)
    {
        byte t = m[p++];
        int len;
        switch (t)
        {
            case 0x30: case 0x32: len = 1; break;                       // TINYINT, BIT
            case 0x34: len = 2; break;                                  // SMALLINT
            case 0x38: case 0x3B: case 0x3A: len = 4; break;            // INT, REAL, SMALLDATETIME
            case 0x7F: case 0x3E: case 0x3D: len = 8; break;            // BIGINT, FLOAT, DATETIME
            case 0x26: case 0x68: case 0x6D: case 0x6F: p++; len = m[p++]; break; // INTN, BITN, FLTN, DATETIMN
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:                 // NVARCHAR, NCHAR, VARCHAR, CHAR
                {
                    int max = BitConverter.ToUInt16(m, p);
                    p += 2 + 5;
                    if (max == 0xFFFF) return Str(t, Plp(m, ref p));
                    len = BitConverter.ToUInt16(m, p);
                    p += 2;
                    if (len == 0xFFFF) return DBNull.Value;
                    p += len;
                    return Str(t, m[(p - len)..p]);
                }
            case 0x23: case 0x63:                                       // TEXT, NTEXT
                p += 4 + 5;
                len = BitConverter.ToInt32(m, p);
                p += 4;
                if (len < 0) return DBNull.Value;
                p += len;
                return Str(t, m[(p - len)..p]);
            // Only the integer, bit, float, date/time and character types above are read. SQL
            // Server also accepts decimal, money, binary, uniqueidentifier and other types, which
            // Rpc turns into error 50000 here.
            default: throw new NotSupportedException($"parameter TDS type 0x{t:X2} is not supported by the stand-in");
        }
        if (len == 0) return DBNull.Value;
        var v = m.AsSpan(p, len);
        p += len;
        switch (t)
        {
            case 0x32: case 0x68: return v[0] != 0 ? 1 : 0;
            case 0x3B: case 0x3E: case 0x6D: return len == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
            case 0x3A: case 0x3D: case 0x6F:
                return len == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v[2..]))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v[4..]) / 0.3));
            default: return len switch { 1 => (int)v[0], 2 => (int)BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => BitConverter.ToInt64(v) };
        }
    }

    static byte[]? Plp(byte[] m, ref int p)
    {
        ulong total = BitConverter.ToUInt64(m, p);
        p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = BitConverter.ToInt32(m, p)) != 0; p += n) { p += 4; ms.Write(m, p, n); }
        p += 4;
        return ms.ToArray();
    }

    // Char/VarChar/Text come in code page 936 (the collation we announce); Char/NChar lose trailing blanks as in SQL Server's =
    static object Str(byte t, byte[]? b)
    {
        if (b == null) return DBNull.Value;
        string s = (t is 0xE7 or 0xEF or 0x63 ? Encoding.Unicode : Gbk).GetString(b);
        return t is 0xEF or 0xAF ? s.TrimEnd(' ') : s;
    }

    // Strings and NULLs go untyped, so PostgreSQL infers the type from the column as for a quoted literal (SQL Server's implicit conversions)
    static NpgsqlParameter Param(string name, object v) => v switch
    {
        int => new NpgsqlParameter(name, NpgsqlDbType.Integer) { Value = v },
        long => new NpgsqlParameter(name, NpgsqlDbType.Bigint) { Value = v },
        float or double => new NpgsqlParameter(name, NpgsqlDbType.Double) { Value = Convert.ToDouble(v) },
        DateTime => new NpgsqlParameter(name, NpgsqlDbType.Timestamp) { Value = v },
        _ => new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = v },
    };

    void Execute(string sql, Dictionary<string, object>? ps, Out o)
    {
        try
        {
            string q = Tsql.Translate(sql);
            if (Regex.IsMatch(q, @"^\s*set\s", RegexOptions.IgnoreCase)) { o.Done(0, 0, 0); return; } // SET options: no-op
            if (pg!.State != ConnectionState.Open) { pg.Dispose(); pg = Pg.Open(db); }
            using var cmd = new NpgsqlCommand(q, pg);
            foreach (var (name, v) in ps ?? new()) cmd.Parameters.Add(Param(name, v));
            var body = new Out();
            bool sets = false;
            using (var r = cmd.ExecuteReader())
            {
                do
                {
                    if (r.FieldCount == 0) continue;
                    sets = true;
                    Rows(r, body);
                } while (r.NextResult());
                r.Close();
                if (sets) body.Done(0, 0, 0);
                else if (r.RecordsAffected >= 0) body.Done(0x10, 0xC3, r.RecordsAffected); // DONE_COUNT: ExecuteNonQuery's result
                else body.Done(0, 0, 0);
            }
            o.Bytes(body.ToArray());
        }
        catch (PostgresException e)
        {
            // Only these four SQLSTATEs map to SQL Server error numbers: unique violation,
            // undefined table, undefined column and syntax error. Every other PostgreSQL error is
            // reported as 50000 with PostgreSQL's message text.
            o.Fail(e.SqlState switch { "23505" => 2627, "42P01" => 208, "42703" => 207, "42601" => 102, _ => 50000 }, e.MessageText);
        }
        catch (Exception e) when (e is not IOException) { o.Fail(50000, e.Message); }
    }

    // kinds: 0 nvarchar(max) (PLP), 1 int (bigint counts too: the apps call GetInt32 on COUNT(*)), 2 bit, 3 float, 4 datetime
    static void Rows(NpgsqlDataReader r, Out o)
    {
        int n = r.FieldCount;
        var kind = new int[n];
        o.B(0x81);
        o.U16(n);
        for (int i = 0; i < n; i++)
        {
            var ft = r.GetFieldType(i);
            // The column metadata does not carry the real column types. Decimal is sent as float,
            // date as datetime, and every unmatched type, text included, as nvarchar(max). SQL
            // Server describes each column with its own type and length.
            kind[i] = ft == typeof(int) || ft == typeof(short) || ft == typeof(long) ? 1 : ft == typeof(bool) ? 2
                : ft == typeof(double) || ft == typeof(float) || ft == typeof(decimal) ? 3 : ft == typeof(DateTime) || ft == typeof(DateOnly) ? 4 : 0;
            o.I32(0);     // user type
            o.U16(1);     // flags: nullable
            switch (kind[i])
            {
                case 0: o.B(0xE7); o.U16(0xFFFF); o.Bytes(Collation); break;
                case 1: o.B(0x26); o.B(4); break;
                case 2: o.B(0x68); o.B(1); break;
                case 3: o.B(0x6D); o.B(8); break;
                case 4: o.B(0x6F); o.B(8); break;
            }
            o.BVar(r.GetName(i) == "?column?" ? "" : r.GetName(i));
        }
        long count = 0;
        while (r.Read())
        {
            count++;
            o.B(0xD1);
            for (int i = 0; i < n; i++)
            {
                object? v = r.IsDBNull(i) ? null : r.GetValue(i);
                switch (kind[i])
                {
                    case 0:
                        if (v == null) { o.U64(ulong.MaxValue); break; }
                        var b = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture) ?? "");
                        o.U64((ulong)b.Length);
                        if (b.Length > 0) { o.I32(b.Length); o.Bytes(b); }
                        o.I32(0);
                        break;
                    case 1: if (v == null) o.B(0); else { o.B(4); o.I32(unchecked((int)Convert.ToInt64(v))); } break;
                    case 2: if (v == null) o.B(0); else { o.B(1); o.B((bool)v ? 1 : 0); } break;
                    case 3: if (v == null) o.B(0); else { o.B(8); o.Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); } break;
                    case 4: if (v == null) o.B(0); else { o.B(8); o.DateTime(v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : (DateTime)v); } break;
                }
            }
        }
        o.Done(0x11, 0xC1, count); // DONE_MORE | DONE_COUNT for a SELECT
    }
}

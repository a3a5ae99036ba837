// Stand-in for SQL Server, used because SQL Server can't be had on this machine.
// A small TDS server on 127.0.0.1 for the client library the web site runs on; the SQL it
// receives is translated (Sql.cs) and run on a SQLite file built from db/.
// Usage: SqlServer [port (1433)] [data file (stubs/SqlServer/data/KIBALIBASE.db)]
// TDS_TRACE=1 logs every SQL text received.
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Program
{
    public static readonly bool Trace = Environment.GetEnvironmentVariable("TDS_TRACE") == "1";

    static void Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        var store = new Store(args.Length > 1 ? args[1] : null);
        // This stub accepts connections only on the loopback address, whereas SQL Server listens
        // on whatever addresses it is configured for.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port + ", data file " + store.File);
        int n = 0;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            int id = Interlocked.Increment(ref n);
            new Thread(() => new Tds(client, store, id).Run()) { IsBackground = true }.Start();
        }
    }
}

// One client connection: TDS packets in, token stream out.
class Tds
{
    const int PacketSize = 4096;
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly Session session;
    readonly int id;

    public Tds(TcpClient c, Store store, int id)
    {
        client = c; net = c.GetStream(); this.id = id;
        session = new Session(store, id);
    }

    public void Run()
    {
        try
        {
            using (client) using (session)
                while (true)
                {
                    var (type, status, data) = ReadMessage();
                    if (type < 0) break;
                    if ((status & 0x18) != 0)
                    {
                        if (Program.Trace) Console.Error.WriteLine("[" + id + "] reset connection");
                        session.Reset();
                    }
                    var w = new W();
                    try { Handle(type, data, w); }
                    catch (Exception e) { w = new W(); w.Error(50000, e.Message); w.Done(0xFD, 2, 0, 0); }
                    Send(w.ToArray());
                }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("[" + id + "] " + e); }
    }

    (int, int, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        int type = -1, status = 0;
        var h = new byte[8];
        while (true)
        {
            if (!ReadFull(h)) return (-1, 0, null);
            var body = new byte[(h[2] << 8 | h[3]) - 8];
            if (!ReadFull(body)) return (-1, 0, null);
            if (type < 0) { type = h[0]; status = h[1]; }
            ms.Write(body);
            if ((h[1] & 1) != 0) return (type, status, ms.ToArray());
        }
    }

    bool ReadFull(byte[] b)
    {
        for (int got = 0, r; got < b.Length; got += r)
            if ((r = net.Read(b, got, b.Length - got)) <= 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int off = 0, packet = 1;
        do
        {
            int len = Math.Min(PacketSize - 8, data.Length - off);
            bool last = off + len == data.Length;
            var p = new byte[len + 8];
            p[0] = 4; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((len + 8) >> 8); p[3] = (byte)(len + 8);
            p[4] = 0; p[5] = 51; p[6] = (byte)packet++;
            Array.Copy(data, off, p, 8, len);
            net.Write(p);
            off += len;
        } while (off < data.Length);
    }

    void Handle(int type, byte[] d, W w)
    {
        switch (type)
        {
            case 0x12: PreLogin(w); break;
            case 0x10: Login(w); break;
            case 0x01: Batch(d, w); break;
            case 0x03: Rpc(d, w); break;
            case 0x0E: Transaction(d, w); break;
            case 0x06: w.Done(0xFD, 0x20, 0, 0); break; // attention: nothing runs in the background
            // Packet types not listed, such as bulk load, get error 50000 here, while SQL Server
            // accepts them.
            default: w.Error(50000, "Unsupported TDS packet type " + type); w.Done(0xFD, 2, 0, 0); break;
        }
    }

    /// <summary>
    /// The client's pre-login options are never read, and every client gets this same fixed reply,
    /// whereas SQL Server answers according to the options the client sends.
    /// </summary>
    void PreLogin(W w)
    {
        // options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS (off)
        byte[][] opts = { new byte[] { 10, 50, 0x06, 0x40, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.Byte(i); w.Byte(off >> 8); w.Byte(off); w.Byte(0); w.Byte(opts[i].Length);
            off += opts[i].Length;
        }
        w.Byte(0xFF);
        foreach (var o in opts) w.Bytes(o);
    }

    /// <summary>
    /// The login packet is never read, so any user name and password are accepted and the database
    /// is always KIBALIBASE. SQL Server checks the credentials and switches to the database the
    /// login asks for.
    /// </summary>
    void Login(W w)
    {
        EnvChange(w, 1, "KIBALIBASE", "master");
        EnvChange(w, 2, "us_english", "");
        var t = new W(); t.Byte(7); t.Byte(5); t.Bytes(W.Collation); t.Byte(0);
        w.Token(0xE3, t);
        // The packet size is always 4096, whereas SQL Server uses the size the client requests at
        // login.
        EnvChange(w, 4, PacketSize.ToString(), PacketSize.ToString());
        var a = new W();
        a.Byte(1); a.Bytes(new byte[] { 0x73, 0x0B, 0x00, 0x03 }); // TDS 7.3B
        a.BVarChar("SQL Server stand-in");
        a.Bytes(new byte[] { 10, 50, 0x06, 0x40 });                 // version 10.50.1600
        w.Token(0xAD, a);
        w.Done(0xFD, 0, 0, 0);
    }

    static void EnvChange(W w, int type, string now, string old)
    {
        var t = new W(); t.Byte(type); t.BVarChar(now); t.BVarChar(old);
        w.Token(0xE3, t);
    }

    static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    void Batch(byte[] d, W w)
    {
        int p = SkipHeaders(d);
        string sql = Encoding.Unicode.GetString(d, p, d.Length - p);
        var o = new Out(w, false, session);
        session.Run(sql, new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase), o);
        o.Finish(null);
    }

    void Rpc(byte[] d, W w)
    {
        int p = SkipHeaders(d);
        while (p < d.Length)
        {
            int nameLen = BitConverter.ToUInt16(d, p); p += 2;
            string proc;
            if (nameLen == 0xFFFF) { proc = BitConverter.ToUInt16(d, p) == 10 ? "sp_executesql" : "proc#" + BitConverter.ToUInt16(d, p); p += 2; }
            else { proc = Encoding.Unicode.GetString(d, p, nameLen * 2); p += nameLen * 2; }
            p += 2; // option flags
            var list = new List<Param>();
            while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF && d[p] != 0xFE)
            {
                var prm = new Param();
                int n = d[p++];
                prm.Name = Encoding.Unicode.GetString(d, p, n * 2); p += n * 2;
                prm.Output = (d[p++] & 1) != 0;
                ReadValue(d, ref p, prm);
                list.Add(prm);
            }
            if (p < d.Length) p++;
            var o = new Out(w, true, session);
            session.Rpc(proc, list, o);
            o.Finish(list);
        }
    }

    void Transaction(byte[] d, W w)
    {
        int p = SkipHeaders(d);
        int req = BitConverter.ToUInt16(d, p);
        // Only begin, commit and rollback change anything. Any other transaction-manager request
        // gets a plain DONE with no error, where SQL Server would handle it or report it as
        // unsupported.
        if (Program.Trace) Console.Error.WriteLine("[" + id + "] transaction request " + (req == 5 ? "begin" : req == 7 ? "commit" : req == 8 ? "rollback" : req.ToString()));
        var o = new Out(w, false, session);
        try
        {
            if (req == 5) session.Begin(o);
            else if (req == 7) session.Commit(o);
            else if (req == 8) session.Rollback(o);
        }
        catch (Exception e) { o.Fail(e); }
        o.Finish(null);
    }

    // TYPE_INFO and value of one RPC parameter.
    static void ReadValue(byte[] d, ref int p, Param prm)
    {
        int t = d[p++];
        prm.Kind = Kind.String;
        object v = null;
        int len;
        switch (t)
        {
            case 0x1F: break;
            case 0x30: prm.Kind = Kind.Int; v = (long)d[p++]; break;
            case 0x32: prm.Kind = Kind.Bit; v = d[p++] != 0; break;
            case 0x34: prm.Kind = Kind.Int; v = (long)BitConverter.ToInt16(d, p); p += 2; break;
            case 0x38: prm.Kind = Kind.Int; v = (long)BitConverter.ToInt32(d, p); p += 4; break;
            case 0x7F: prm.Kind = Kind.BigInt; v = BitConverter.ToInt64(d, p); p += 8; break;
            case 0x3B: prm.Kind = Kind.Float; v = (double)BitConverter.ToSingle(d, p); p += 4; break;
            case 0x3E: prm.Kind = Kind.Float; v = BitConverter.ToDouble(d, p); p += 8; break;
            case 0x3D: prm.Kind = Kind.DateTime; v = W.DateTimeOf(d, p, 8); p += 8; break;
            case 0x3A: prm.Kind = Kind.DateTime; v = W.DateTimeOf(d, p, 4); p += 4; break;
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                p++; len = d[p++];
                prm.Kind = t == 0x26 ? (len == 8 ? Kind.BigInt : Kind.Int) : t == 0x68 ? Kind.Bit : t == 0x6F ? Kind.DateTime : t == 0x24 ? Kind.String : Kind.Float;
                if (len == 0) break;
                if (t == 0x26) v = len == 1 ? d[p] : len == 2 ? BitConverter.ToInt16(d, p) : len == 4 ? BitConverter.ToInt32(d, p) : BitConverter.ToInt64(d, p);
                else if (t == 0x68) v = d[p] != 0;
                else if (t == 0x6D) v = len == 4 ? BitConverter.ToSingle(d, p) : BitConverter.ToDouble(d, p);
                else if (t == 0x6F) v = W.DateTimeOf(d, p, len);
                else if (t == 0x6E) v = (len == 4 ? BitConverter.ToInt32(d, p) : ((long)BitConverter.ToInt32(d, p) << 32 | BitConverter.ToUInt32(d, p + 4))) / 10000.0;
                else v = new Guid(d.AsSpan(p, 16)).ToString();
                if (v is byte || v is short || v is int) v = Convert.ToInt64(v);
                if (v is float f) v = (double)f;
                p += len;
                break;
            case 0x6A: case 0x6C:
                {
                    p++; int scale = d[p + 1]; p += 2; len = d[p++];
                    prm.Kind = Kind.Float;
                    if (len == 0) break;
                    var mag = new System.Numerics.BigInteger(d.AsSpan(p + 1, len - 1), isUnsigned: true);
                    v = (double)mag / Math.Pow(10, scale) * (d[p] == 0 ? -1 : 1);
                    p += len;
                    break;
                }
            case 0x28:
                prm.Kind = Kind.Date; len = d[p++];
                if (len == 3) v = new DateTime(1, 1, 1).AddDays(d[p] | d[p + 1] << 8 | d[p + 2] << 16);
                p += len;
                break;
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = d[p++]; len = d[p++];
                    prm.Kind = t == 0x29 ? Kind.String : Kind.DateTime;
                    if (len == 0) break;
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    long units = 0;
                    for (int i = tl - 1; i >= 0; i--) units = units << 8 | d[p + i];
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                    if (t == 0x29) v = time.ToString();
                    else v = new DateTime(1, 1, 1).AddDays(d[p + tl] | d[p + tl + 1] << 8 | d[p + tl + 2] << 16) + time;
                    p += len;
                    break;
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int max = BitConverter.ToUInt16(d, p); p += 2;
                    bool chars = t != 0xA5 && t != 0xAD, wide = t == 0xE7 || t == 0xEF;
                    if (chars) p += 5;
                    prm.Kind = chars ? Kind.String : Kind.Binary;
                    byte[] raw;
                    if (max == 0xFFFF) raw = ReadPlp(d, ref p);
                    else
                    {
                        len = BitConverter.ToUInt16(d, p); p += 2;
                        raw = len == 0xFFFF ? null : d.AsSpan(p, len).ToArray();
                        if (raw != null) p += len;
                    }
                    v = raw == null ? null : !chars ? raw : wide ? Encoding.Unicode.GetString(raw) : Encoding.GetEncoding(1252).GetString(raw);
                    break;
                }
            case 0x23: case 0x63: case 0x22:
                {
                    p += 4;
                    if (t != 0x22) p += 5;
                    prm.Kind = t == 0x22 ? Kind.Binary : Kind.String;
                    len = BitConverter.ToInt32(d, p); p += 4;
                    if (len < 0) break;
                    v = t == 0x22 ? d.AsSpan(p, len).ToArray() : t == 0x63 ? Encoding.Unicode.GetString(d, p, len) : Encoding.GetEncoding(1252).GetString(d, p, len);
                    p += len;
                    break;
                }
            // Parameter types not listed here throw, so every type that is not listed is refused.
            // This includes xml, sql_variant and table-valued parameters, which SQL Server
            // accepts.
            default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
        }
        prm.Value = v;
    }

    static byte[] ReadPlp(byte[] d, ref int p)
    {
        ulong total = BitConverter.ToUInt64(d, p); p += 8;
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int chunk = BitConverter.ToInt32(d, p); p += 4;
            if (chunk == 0) return ms.ToArray();
            ms.Write(d, p, chunk); p += chunk;
        }
    }
}

enum Kind { Int, BigInt, Bit, Float, Date, DateTime, String, Binary }

class Param
{
    public string Name;
    public bool Output;
    public Kind Kind;
    public object Value;
}

// Token stream builder (little-endian).
class W
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General, code page 1252, case-insensitive
    readonly MemoryStream ms = new MemoryStream();
    public long Position => ms.Position;
    public byte[] ToArray() => ms.ToArray();
    public void Byte(int b) => ms.WriteByte((byte)b);
    public void Bytes(byte[] b) => ms.Write(b);
    public void UShort(int v) { Byte(v); Byte(v >> 8); }
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void Token(int token, W body) { var b = body.ToArray(); Byte(token); UShort(b.Length); Bytes(b); }
    public void Patch(long pos, int b) { var keep = ms.Position; ms.Position = pos; ms.WriteByte((byte)b); ms.Position = keep; }

    public void Done(int token, int status, int curCmd, long rows)
    {
        Byte(token); UShort(status); UShort(curCmd); Long(rows);
    }

    public void Error(int number, string message)
    {
        var t = new W();
        t.Int(number); t.Byte(1); t.Byte(16); t.USVarChar(message); t.BVarChar("KIBALIBASE"); t.BVarChar(""); t.Int(1);
        Token(0xAA, t);
    }

    public static DateTime DateTimeOf(byte[] d, int p, int len) => len == 4
        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, p)).AddMinutes(BitConverter.ToUInt16(d, p + 2))
        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, p + 4) * 10 / 3.0));

    public void TypeInfo(Kind k)
    {
        switch (k)
        {
            case Kind.Int: Byte(0x26); Byte(4); break;
            case Kind.BigInt: Byte(0x26); Byte(8); break;
            case Kind.Bit: Byte(0x68); Byte(1); break;
            case Kind.Float: Byte(0x6D); Byte(8); break;
            case Kind.Date: Byte(0x28); break;
            case Kind.DateTime: Byte(0x6F); Byte(8); break;
            case Kind.String: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
            default: Byte(0xA5); UShort(0xFFFF); break;
        }
    }

    public void Value(Kind k, object v)
    {
        if (v == null || v is DBNull)
        {
            if (k == Kind.String || k == Kind.Binary) Long(-1); else Byte(0);
            return;
        }
        switch (k)
        {
            case Kind.Int: Byte(4); Int(Convert.ToInt32(v)); break;
            case Kind.BigInt: Byte(8); Long(Convert.ToInt64(v)); break;
            case Kind.Bit: Byte(1); Byte(Convert.ToInt64(v) != 0 ? 1 : 0); break;
            case Kind.Float: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
            case Kind.Date:
                {
                    int days = (int)(Session.ToDate(v).Date - new DateTime(1, 1, 1)).TotalDays;
                    Byte(3); Byte(days); Byte(days >> 8); Byte(days >> 16);
                    break;
                }
            case Kind.DateTime:
                {
                    var t = Session.ToDate(v);
                    Byte(8); Int((int)(t.Date - new DateTime(1900, 1, 1)).TotalDays);
                    Int((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                }
            default:
                {
                    var b = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    Long(b.Length);
                    if (b.Length > 0) { Int(b.Length); Bytes(b); }
                    Int(0);
                    break;
                }
        }
    }
}

// Results of one request: per-statement DONE tokens, errors, and the closing tokens.
class Out
{
    readonly W w;
    readonly bool rpc;
    readonly Session session;
    long lastDone = -1;
    int lastStatus;
    bool failed;
    public Out(W w, bool rpc, Session s) { this.w = w; this.rpc = rpc; session = s; }
    public W Writer => w;

    public void Done(int curCmd, long rows, bool count)
    {
        lastDone = w.Position + 1;
        lastStatus = count ? 0x10 : 0;
        w.Done(rpc ? 0xFF : 0xFD, 1 | lastStatus, curCmd, count ? rows : 0);
    }

    public string Failed;

    public void Fail(Exception e)
    {
        failed = true;
        Failed = e.Message;
        // Only messages that mention a UNIQUE or NOT NULL constraint are given the SQL Server
        // numbers 2627 and 515. Every other failure reports 50000, unlike SQL Server's specific
        // error numbers.
        int number = e.Message.Contains("UNIQUE constraint") ? 2627 : e.Message.Contains("NOT NULL constraint") ? 515 : 50000;
        if (Program.Trace) Console.Error.WriteLine("  error: " + e.Message);
        w.Error(number, e.Message);
    }

    public void Finish(List<Param> rpcParams)
    {
        if (rpc)
        {
            w.Byte(0x79); w.Int(0);
            for (int i = 0; rpcParams != null && i < rpcParams.Count; i++)
            {
                var p = rpcParams[i];
                if (!p.Output) continue;
                w.Byte(0xAC); w.UShort(i); w.BVarChar(p.Name); w.Byte(1); w.Int(0); w.UShort(1);
                w.TypeInfo(p.Kind); w.Value(p.Kind, p.Value);
            }
            w.Done(0xFE, failed ? 2 : 0, 0, 0);
        }
        else if (failed || lastDone < 0) w.Done(0xFD, failed ? 2 : 0, 0, 0);
        else w.Patch(lastDone, lastStatus);
    }
}

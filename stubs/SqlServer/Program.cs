// Stand-in for Microsoft SQL Server: answers SqlClient in TDS 7.4 on 127.0.0.1 and hands every request to MariaDB through MySqlConnector.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServer;

static class Program
{
    public static string MariaHost = "127.0.0.1"; public static int MariaPort = 13306;

    static void Main(string[] args)
    {
        int port = 14330;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--mariadb") { var hp = args[++i].Split(':'); MariaHost = hp[0]; if (hp.Length > 1) MariaPort = int.Parse(hp[1]); }
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in: TDS on 127.0.0.1:{port}, MariaDB at {MariaHost}:{MariaPort}");
        for (int spid = 51; ; spid++)
        {
            var client = listener.AcceptTcpClient();
            var s = new Session(client, spid);
            new Thread(s.Run) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: TDS framing, login, and the dispatch of batches, RPCs and transaction requests.</summary>
partial class Session
{
    readonly TcpClient client; readonly NetworkStream net; readonly int spid;
    int packetSize = 4096; byte packetId;
    TokenWriter w = new();

    public Session(TcpClient c, int id) { client = c; net = c.GetStream(); spid = id; client.NoDelay = true; }

    public void Run()
    {
        try
        {
            var m = Read();
            if (m.type == 0x12) { Send(0x04, Prelogin()); m = Read(); }
            if (m.type != 0x10 || !Login(m.data)) return;
            while ((m = Read()).data != null)
            {
                // The reset flag only rolls back an open transaction here; SQL Server's connection
                // reset also clears other session state, such as temporary tables and SET options.
                if ((m.status & 0x08) != 0) Reset();
                w = new TokenWriter();
                switch (m.type)
                {
                    case 0x01: Batch(m.data); break;
                    case 0x03: Rpc(m.data); break;
                    case 0x0E: TransMgr(m.data); break;
                    case 0x06: w.Done(0xFD, 0x0020, 0, 0); break; // attention: the request already ended, so only its acknowledgement
                    default: w.Error(4014, 20, $"Unsupported TDS packet type 0x{m.type:X2}.", ServerName); w.Done(0xFD, 0x0002, 0, 0); break;
                }
                Send(0x04, w.M.ToArray());
                if (my == null || my.State != System.Data.ConnectionState.Open) return;
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.WriteLine($"[{spid}] connection ended: {e}"); }
        finally { try { my?.Dispose(); } catch { } client.Close(); }
    }

    /// <summary>One client message: packets joined until the one marked end-of-message; null data when the client has gone.</summary>
    (int type, int status, byte[] data) Read()
    {
        var ms = new MemoryStream(); var h = new byte[8]; int type = 0, status = 0;
        try
        {
            for (bool first = true; Fill(h); first = false)
            {
                var body = new byte[(h[2] << 8 | h[3]) - 8];
                if (!Fill(body)) break;
                if (first) { type = h[0]; status = h[1]; }
                ms.Write(body);
                if ((h[1] & 0x01) != 0) return (type, status, ms.ToArray());
            }
        }
        catch (IOException) { }
        return (0, 0, null);
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r) if ((r = net.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Send(byte type, byte[] data)
    {
        int chunk = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(chunk, data.Length - off); bool last = off + n >= data.Length;
            var p = new byte[n + 8];
            p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
            p[4] = (byte)(spid >> 8); p[5] = (byte)spid; p[6] = ++packetId;
            Array.Copy(data, off, p, 8, n);
            net.Write(p); off += n;
        } while (off < data.Length);
    }

    const string ServerName = "SQLSTANDIN";

    static byte[] Prelogin()
    {
        // VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID (empty), MARS off
        byte[] opts = { 0, 1, 2, 3, 4 }; byte[][] vals = { new byte[] { 0x0F, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, Array.Empty<byte>(), new byte[] { 0 } };
        var ms = new MemoryStream(); int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++) { ms.Write(new byte[] { opts[i], (byte)(off >> 8), (byte)off, 0, (byte)vals[i].Length }); off += vals[i].Length; }
        ms.WriteByte(0xFF);
        foreach (var v in vals) ms.Write(v);
        return ms.ToArray();
    }

    bool Login(byte[] d)
    {
        string Str(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), 2 * BitConverter.ToUInt16(d, at + 2));
        int requested = BitConverter.ToInt32(d, 8);
        string user = Str(40), db = Str(68);
        var pw = d.AsSpan(BitConverter.ToUInt16(d, 44), 2 * BitConverter.ToUInt16(d, 46)).ToArray();
        for (int i = 0; i < pw.Length; i++) { int b = pw[i] ^ 0xA5; pw[i] = (byte)((b << 4 | b >> 4) & 0xFF); }
        w = new TokenWriter();
        try { OpenMaria(user, Encoding.Unicode.GetString(pw), db); }
        catch (MySqlConnector.MySqlException e)
        {
            Console.WriteLine($"[{spid}] login of {user} to {db} failed: {e.Message}");
            if (e.Number == 1049) w.Error(4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed.", ServerName);
            else w.Error(18456, 14, $"Login failed for user '{user}'.", ServerName);
            w.Done(0xFD, 0x0002, 0, 0); Send(0x04, w.M.ToArray());
            return false;
        }
        if (requested >= 512 && requested <= 32767) packetSize = requested;
        w.EnvChange(1, db, "master");
        w.U8(0xE3); w.U16(8); w.U8(7); w.U8(5); w.Bytes(TokenWriter.Collation); w.U8(0);
        w.LoginAck("SQL Server stand-in");
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
        var reply = w.M.ToArray(); int ps = packetSize; packetSize = 4096; Send(0x04, reply); packetSize = ps;
        return true;
    }

    void Batch(byte[] d)
    {
        var r = new TdsReader(d, 0); r.SkipAllHeaders();
        string sql = Encoding.Unicode.GetString(d, r.P, d.Length - r.P);
        Guard(false, sql, () => RunSql(sql, new List<RpcParam>()));
    }

    void Rpc(byte[] d)
    {
        var r = new TdsReader(d, 0); r.SkipAllHeaders();
        while (!r.End)
        {
            int nl = r.U16();
            string name = nl == 0xFFFF ? null : r.Chars(nl); int procId = nl == 0xFFFF ? r.U16() : 0;
            r.U16(); // option flags
            var ps = new List<RpcParam>();
            try
            {
                while (!r.End && r.U8() is var b && b != 0x80 && b != 0xFF) { r.P--; var p = r.Param(); p.Ordinal = ps.Count; ps.Add(p); }
            }
            catch (TdsError e) { w.Error(e.Number, 16, e.Message, ServerName); w.Done(0xFE, 0x0002, 0, 0); return; }
            // Of the well-known procedure ids only 10, sp_executesql, is handled; other ids that
            // SQL Server accepts, such as those for sp_prepare and sp_execute, end in error 2812
            // here.
            if (procId == 10 || (name != null && Bare(name).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
            {
                string sql = ps.Count > 0 ? Convert.ToString(ps[0].Value) : "";
                // The parameter definition list in the second parameter is skipped unread, so
                // declared types play no part, unlike in SQL Server.
                Guard(true, sql, () => RunSql(sql, ps.Skip(2).ToList()));
            }
            else if (name == null)
                Guard(true, "", () => throw new TdsError(2812, $"Could not find stored procedure with id {procId}."));
            else Guard(true, name, () => CallRpc(name, ps));
        }
    }

    /// <summary>Runs one request, turning MariaDB's and the stand-in's errors into an ERROR token; the final DONE/DONEPROC closes it.</summary>
    void Guard(bool rpc, string what, Func<ReturnInfo> run)
    {
        affected = -1; inRpc = rpc; safe = w.M.Length; lastSql = null;
        try
        {
            var ret = run();
            if (rpc)
            {
                if (affected >= 0) w.Done(0xFF, 0x0011, 0xC3, affected);
                // The return status is always 0, where SQL Server sends the value the procedure
                // returned.
                w.U8(0x79); w.I32(0);
                foreach (var (p, c, v) in ret?.Values ?? new()) w.ReturnValue(p.Ordinal, p.Name, c, v);
                w.Done(0xFE, 0, 0, 0);
            }
            else w.Done(0xFD, affected >= 0 ? 0x0010 : 0, 0xC3, Math.Max(affected, 0));
        }
        catch (Exception e)
        {
            // Errors keep MariaDB's own numbers and always severity 16, so the client sees MariaDB
            // error numbers rather than SQL Server's.
            int number = e is MySqlConnector.MySqlException me ? me.Number : e is TdsError te ? te.Number : 50000;
            w.M.SetLength(safe);
            if (number is 1305 or 1318) procs.Clear();
            Console.WriteLine($"[{spid}] error {number}: {e.Message}\n    in: {what}" + (lastSql != null ? $"\n    sent: {lastSql}" : ""));
            w.Error(number, 16, e.Message, ServerName);
            w.Done(rpc ? 0xFE : 0xFD, 0x0002, 0, 0);
        }
    }

    static string Bare(string name)
    {
        var parts = name.Split('.'); return parts[^1].Trim('[', ']', '`', '"');
    }

    void TransMgr(byte[] d)
    {
        var r = new TdsReader(d, 0); r.SkipAllHeaders();
        int type = r.U16();
        try
        {
            // Only begin (5), commit (7) and rollback (8) are handled; other requests that SQL
            // Server accepts, such as a save point (9), give error 3903 here.
            if (type == 5)
            {
                int iso = r.U8();
                // Snapshot (5) runs as REPEATABLE READ, where SQL Server would use snapshot
                // isolation.
                string level = iso switch { 1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", 3 or 5 => "REPEATABLE READ", 4 => "SERIALIZABLE", _ => null };
                Exec((level != null ? $"SET TRANSACTION ISOLATION LEVEL {level}; " : "") + "START TRANSACTION", new());
                txDesc++; inTx = true;
                w.EnvChangeBytes(8, BitConverter.GetBytes(txDesc), Array.Empty<byte>());
            }
            else if (type == 7 || type == 8)
            {
                Exec(type == 7 ? "COMMIT" : "ROLLBACK", new()); inTx = false;
                w.EnvChangeBytes(type == 7 ? 9 : 10, Array.Empty<byte>(), BitConverter.GetBytes(txDesc));
            }
            else throw new TdsError(3903, $"Unsupported transaction manager request {type}.");
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e) when (e is MySqlConnector.MySqlException || e is TdsError)
        {
            w.Error(e is TdsError te ? te.Number : ((MySqlConnector.MySqlException)e).Number, 16, e.Message, ServerName);
            w.Done(0xFD, 0x0002, 0, 0);
        }
    }

    /// <summary>A pooled connection's reuse: roll back what was left open.</summary>
    void Reset()
    {
        if (!inTx) return;
        try { Exec("ROLLBACK", new()); } catch (MySqlConnector.MySqlException) { }
        inTx = false;
    }
}

// Stand-in for Microsoft SQL Server: runs each request on the client's own MariaDB connection and sends MariaDB's results back as TDS tokens.
using System.Collections.Concurrent;
using System.Text;
using MySqlConnector;

namespace SqlServer;

/// <summary>Output parameter values to send back in RETURNVALUE tokens.</summary>
class ReturnInfo { public List<(RpcParam p, Col c, object v)> Values = new(); }

/// <summary>A MariaDB procedure: its real name and its parameters in order (name without '@', IN / OUT / INOUT).</summary>
record Proc(string Name, List<(string name, string mode)> Params);

partial class Session
{
    MySqlConnection my; bool inTx; long txDesc; long affected; bool inRpc; string lastSql; long safe;
    /// <summary>
    /// Parameter lists stay cached per database and name for the life of the process and are
    /// dropped only when a request fails with MariaDB error 1305 or 1318, so a procedure whose
    /// parameters changed but still runs keeps its old list here; SQL Server always uses the
    /// current definition.
    /// </summary>
    static readonly ConcurrentDictionary<string, Proc> procs = new();

    void OpenMaria(string user, string password, string db)
    {
        var b = new MySqlConnectionStringBuilder
        {
            Server = Program.MariaHost, Port = (uint)Program.MariaPort, UserID = user, Password = password, Database = db,
            AllowUserVariables = true, GuidFormat = MySqlGuidFormat.None, Pooling = false, NoBackslashEscapes = true,
            ConvertZeroDateTime = true, DefaultCommandTimeout = 0, SslMode = MySqlSslMode.None, CharacterSet = "utf8mb4",
        };
        my = new MySqlConnection(b.ConnectionString);
        my.Open();
        Exec("SET SESSION sql_mode = CONCAT(@@sql_mode, ',NO_BACKSLASH_ESCAPES'); SET SESSION TRANSACTION ISOLATION LEVEL READ COMMITTED", new());
    }

    MySqlCommand Command(string sql, List<RpcParam> ps)
    {
        lastSql = sql;
        // Any @variable that is not a passed parameter, a @@ system variable or an @__o session
        // variable ends the request with error 137; SQL Server also accepts variables declared
        // earlier in the same batch with DECLARE, which are refused here.
        foreach (var k in TSql.Lex(sql))
            if (k.K == 'v' && !k.S.StartsWith("@@") && !k.S.StartsWith("@__o") && !ps.Any(p => p.Name.Equals(k.S, StringComparison.OrdinalIgnoreCase)))
                throw new TdsError(137, $"Must declare the scalar variable \"{k.S}\".");
        var cmd = new MySqlCommand(sql, my);
        foreach (var p in ps) cmd.Parameters.AddWithValue(p.Name.StartsWith('@') ? p.Name : "@" + p.Name, p.Value ?? DBNull.Value);
        return cmd;
    }

    /// <summary>Runs MariaDB text and sends each of its result sets; adds its row count to the request's.</summary>
    void Exec(string sql, List<RpcParam> ps)
    {
        using var cmd = Command(sql, ps);
        using var rd = cmd.ExecuteReader();
        do
        {
            if (rd.FieldCount == 0) continue;
            var cols = rd.GetColumnSchema().Select(Col.From).ToList();
            w.ColMetadata(cols);
            long n = 0; safe = w.M.Length;
            while (rd.Read())
            {
                w.U8(0xD1);
                for (int i = 0; i < cols.Count; i++) cols[i].WriteValue(w, rd.IsDBNull(i) ? null : rd.GetValue(i));
                n++; safe = w.M.Length;
            }
            w.Done(inRpc ? 0xFF : 0xFD, 0x0011, 0xC1, n); safe = w.M.Length;
        } while (rd.NextResult());
        rd.Close();
        if (rd.RecordsAffected >= 0) affected = Math.Max(affected, 0) + rd.RecordsAffected;
    }

    object Scalar(string sql, List<RpcParam> ps) { using var cmd = Command(sql, ps); return cmd.ExecuteScalar(); }

    /// <summary>A T-SQL batch (or sp_executesql text): rewritten, its IF/ELSE run here, its EXECs turned into CALLs.</summary>
    ReturnInfo RunSql(string sql, List<RpcParam> ps)
    {
        var t = TSql.Rewrite(TSql.Lex(sql));
        var pend = new StringBuilder();
        Run(t, 0, t.Count, ps, pend);
        Flush(pend, ps);
        return null;
    }

    void Flush(StringBuilder pend, List<RpcParam> ps)
    {
        if (pend.Length == 0) return;
        var sql = pend.ToString(); pend.Clear();
        Exec(sql, ps);
    }

    void Run(List<Tok> t, int i, int end, List<RpcParam> ps, StringBuilder pend)
    {
        while (true)
        {
            i = TSql.Skip(t, i);
            while (i < end && t[i].S == ";") i = TSql.Skip(t, i + 1);
            if (i >= end) return;
            if (TSql.Is(t[i], "IF")) { Flush(pend, ps); i = RunIf(t, i, end, ps); continue; }
            if (TSql.IsBlockBegin(t, i)) { int e = TSql.MatchEnd(t, i, end); Run(t, i + 1, e, ps, pend); i = e + 1; continue; }
            int e2 = TSql.StmtEnd(t, i, end);
            if (e2 == i) throw new TdsError(156, $"Incorrect syntax near the keyword '{t[i].S}'.");
            if (TSql.Is(t[i], "EXEC") || TSql.Is(t[i], "EXECUTE")) pend.Append(ExecToCall(t, TSql.Skip(t, i + 1), e2));
            else pend.Append(TSql.Text(t, i, e2)).Append(";\n");
            i = e2;
        }
    }

    /// <summary>IF cond stmt|BEGIN…END [ELSE stmt|BEGIN…END]: the condition is evaluated by MariaDB, the chosen branch run here.</summary>
    int RunIf(List<Tok> t, int i, int end, List<RpcParam> ps)
    {
        int c = i + 1, j = c;
        for (int d = 0; j < end; j++)
        {
            if (t[j].S == "(") d++; else if (t[j].S == ")") d--;
            else if (d == 0 && j > c && TSql.IsStmtWord(t[j])) break;
        }
        if (j >= end) throw new TdsError(102, "Incorrect syntax near the end of IF.");
        bool yes = Convert.ToInt32(Scalar($"SELECT CASE WHEN {TSql.Text(t, c, j)} THEN 1 ELSE 0 END", ps)) == 1;
        var (ts, te, next) = Branch(t, j, end);
        int k = TSql.Skip(t, next);
        var pend = new StringBuilder();
        if (TSql.Is(t, k, "ELSE"))
        {
            var (es, ee, next2) = Branch(t, TSql.Skip(t, k + 1), end);
            if (yes) Run(t, ts, te, ps, pend); else Run(t, es, ee, ps, pend);
            next = next2;
        }
        else if (yes) Run(t, ts, te, ps, pend);
        Flush(pend, ps);
        return next;
    }

    static (int s, int e, int next) Branch(List<Tok> t, int j, int end)
    {
        if (TSql.IsBlockBegin(t, j)) { int e = TSql.MatchEnd(t, j, end); return (j + 1, e, e + 1); }
        int e2 = TSql.StmtEnd(t, j, end);
        return (j, e2, e2);
    }

    /// <summary>A procedure's parameters from information_schema, cached by database and name.</summary>
    Proc FindProc(string name)
    {
        string bare = name.Trim('`');
        string key = my.Database + "." + bare.ToLowerInvariant();
        if (procs.TryGetValue(key, out var p)) return p;
        using var cmd = new MySqlCommand(@"SELECT r.ROUTINE_NAME, p.PARAMETER_NAME, p.PARAMETER_MODE FROM information_schema.ROUTINES r
            LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ORDINAL_POSITION > 0
            WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @n AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", my);
        cmd.Parameters.AddWithValue("@n", bare);
        string real = null; var list = new List<(string, string)>();
        using (var rd = cmd.ExecuteReader())
            while (rd.Read()) { real = rd.GetString(0); if (!rd.IsDBNull(1)) list.Add((rd.GetString(1), rd.GetString(2))); }
        if (real == null) throw new TdsError(2812, $"Could not find stored procedure '{bare}'.");
        return procs[key] = new Proc(real, list);
    }

    static int IndexOf(Proc proc, string name)
    {
        string n = name.TrimStart('@');
        int i = proc.Params.FindIndex(x => x.name.Equals(n, StringComparison.OrdinalIgnoreCase));
        if (i < 0) throw new TdsError(8145, $"{name} is not a parameter for procedure {proc.Name}.");
        return i;
    }

    /// <summary>EXEC name a, @p = b … → CALL name(…) in MariaDB's parameter order; missing → NULL; OUT/INOUT through session variables.</summary>
    string ExecToCall(List<Tok> t, int i, int e)
    {
        int j = i; var name = new StringBuilder();
        while (j < e && (t[j].K == 'w' || t[j].S == ".")) name.Append(t[j++].S);
        var proc = FindProc(Bare(name.ToString()));
        var vals = new string[proc.Params.Count];
        int pos = 0, s = j;
        for (int k = j, d = 0; k <= e; k++)
        {
            if (k < e && t[k].S == "(") d++; else if (k < e && t[k].S == ")") d--;
            if (k < e && !(d == 0 && t[k].S == ",")) continue;
            int a = TSql.Skip(t, s), b = k; s = k + 1;
            while (b > a && t[b - 1].K == ' ') b--;
            if (b > a && (TSql.Is(t[b - 1], "OUTPUT") || TSql.Is(t[b - 1], "OUT"))) b--;
            if (a >= b) { if (k < e || pos > 0) throw new TdsError(102, "Incorrect syntax near ','."); break; }
            int eq = TSql.Skip(t, a + 1);
            int idx;
            if (t[a].K == 'v' && eq < b && t[eq].S == "=") { idx = IndexOf(proc, t[a].S); a = eq + 1; }
            else if (pos >= vals.Length) throw new TdsError(8144, $"Procedure or function {proc.Name} has too many arguments specified.");
            else idx = pos++;
            string v = TSql.Text(t, a, b);
            // DEFAULT becomes NULL, and an argument left out stays NULL in the CALL; SQL Server
            // uses the parameter's declared default instead, and raises error 201 when a parameter
            // without one is left out.
            vals[idx] = v.Equals("DEFAULT", StringComparison.OrdinalIgnoreCase) ? null : v;
        }
        var sql = new StringBuilder();
        for (int k = 0; k < vals.Length; k++)
            if (proc.Params[k].mode != "IN") { sql.Append($"SET @__o{k} = {vals[k] ?? "NULL"}; "); vals[k] = $"@__o{k}"; }
        return sql.Append($"CALL `{proc.Name}`({string.Join(", ", vals.Select(v => v ?? "NULL"))});\n").ToString();
    }

    /// <summary>An RPC procedure call: named parameters mapped by name, OUTPUT parameters read back from session variables.</summary>
    ReturnInfo CallRpc(string name, List<RpcParam> ps)
    {
        var proc = FindProc(Bare(name));
        // Parameters the request omits are sent as NULL, where SQL Server would use their declared
        // defaults or fail with error 201.
        var args = Enumerable.Repeat("NULL", proc.Params.Count).ToArray();
        var sql = new StringBuilder(); var outs = new List<(RpcParam p, int k)>();
        foreach (var p in ps)
        {
            int k = IndexOf(proc, p.Name);
            if (proc.Params[k].mode == "IN") { args[k] = p.Name; continue; }
            sql.Append($"SET @__o{k} = {p.Name}; "); args[k] = $"@__o{k}";
            if (p.Output) outs.Add((p, k));
        }
        for (int k = 0; k < args.Length; k++)
            if (proc.Params[k].mode != "IN" && args[k] == "NULL") { sql.Append($"SET @__o{k} = NULL; "); args[k] = $"@__o{k}"; }
        Exec(sql.Append($"CALL `{proc.Name}`({string.Join(", ", args)})").ToString(), ps);
        var ret = new ReturnInfo();
        if (outs.Count == 0) return ret;
        using var cmd = Command("SELECT " + string.Join(", ", outs.Select(o => $"@__o{o.k}")), new());
        using var rd = cmd.ExecuteReader();
        rd.Read();
        for (int i = 0; i < outs.Count; i++)
        {
            var c = outs[i].p.Type;
            if (c.Kind == Col.K.Dec && c.Prec == 0) c.Prec = 38;
            ret.Values.Add((outs[i].p, c, rd.IsDBNull(i) ? null : rd.GetValue(i)));
        }
        return ret;
    }
}

// Stand-in for Microsoft SQL Server: rewrites the T-SQL forms the project sends into MariaDB's dialect, by general rules.
using System.Text;

namespace SqlServer;

/// <summary>A token of T-SQL text. K: 'w' word or identifier, 'v' @variable, 's' string literal, 'p' punctuation, ' ' blank or comment.</summary>
record struct Tok(string S, char K);

static class TSql
{
    static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

    /// <summary>Splits text into tokens; [x] and "x" identifiers become `x`.</summary>
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i]; int j = i + 1;
            if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; r.Add(new(s[i..j], ' ')); }
            else if (c == '-' && j < n && s[j] == '-') { j = s.IndexOf('\n', i); if (j < 0) j = n; r.Add(new(" ", ' ')); }
            else if (c == '/' && j < n && s[j] == '*') { j = s.IndexOf("*/", i + 2); j = j < 0 ? n : j + 2; r.Add(new(" ", ' ')); }
            else if (c == '\'' || ((c == 'N' || c == 'n') && j < n && s[j] == '\'' && (i == 0 || !WordChar(s[i - 1]))))
            {
                j = c == '\'' ? i + 1 : i + 2;
                while (j < n) { if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') j += 2; else { j++; break; } } else j++; }
                r.Add(new(s[i..j], 's'));
            }
            else if (c == '[' || c == '"' || c == '`')
            {
                j = s.IndexOf(c == '[' ? ']' : c, i + 1); if (j < 0) j = n - 1;
                r.Add(new("`" + s[(i + 1)..j] + "`", 'w')); j++;
            }
            else if (c == '@') { while (j < n && (WordChar(s[j]) || s[j] == '@')) j++; r.Add(new(s[i..j], 'v')); }
            else if (WordChar(c)) { while (j < n && WordChar(s[j])) j++; r.Add(new(s[i..j], 'w')); }
            else r.Add(new(c.ToString(), 'p'));
            i = j;
        }
        return r;
    }

    public static bool Is(Tok t, string w) => t.K == 'w' && (string.Equals(t.S, w, StringComparison.OrdinalIgnoreCase)
        || string.Equals(t.S, "`" + w + "`", StringComparison.OrdinalIgnoreCase));
    public static bool Is(List<Tok> t, int i, string w) => i < t.Count && Is(t[i], w);
    public static int Skip(List<Tok> t, int i) { while (i < t.Count && t[i].K == ' ') i++; return i; }
    public static string Text(List<Tok> t, int a, int b) { var sb = new StringBuilder(); for (int i = a; i < b && i < t.Count; i++) sb.Append(t[i].S); return sb.ToString().Trim(); }

    /// <summary>Index of the ')' that closes the '(' at i.</summary>
    public static int Close(List<Tok> t, int i)
    {
        for (int d = 0; i < t.Count; i++) { if (t[i].S == "(") d++; else if (t[i].S == ")" && --d == 0) return i; }
        return t.Count;
    }

    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "READUNCOMMITTED", "READCOMMITTED", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK", "NOWAIT" };
    static readonly HashSet<string> StmtWords = new(StringComparer.OrdinalIgnoreCase)
        { "BEGIN", "SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "SET", "IF", "RETURN", "DECLARE", "PRINT", "RAISERROR", "WHILE", "TRUNCATE", "MERGE" };
    static readonly HashSet<string> NotAlias = new(StringComparer.OrdinalIgnoreCase)
        { "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "ORDER", "GROUP", "HAVING", "UNION", "END", "ELSE", "LIMIT" };

    public static bool IsStmtWord(Tok t) => t.K == 'w' && StmtWords.Contains(t.S);

    /// <summary>
    /// Rewrites what MariaDB can't take: SET options dropped, dbo. dropped, table hints dropped, ISNULL → IFNULL, GETDATE() → NOW(),
    /// SCOPE_IDENTITY()/@@IDENTITY → LAST_INSERT_ID() as DECIMAL(38,0), casts to [N]VARCHAR → CHAR, + over strings → CONCAT,
    /// TOP n → LIMIT n, table functions in FROM → their view.
    /// </summary>
    public static List<Tok> Rewrite(List<Tok> t)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i]; int a = Skip(t, i + 1);
            if (Is(k, "SET") && a < t.Count && t[a].K == 'w')
            {
                int b = Skip(t, a + 1);
                if (Is(t, b, "ON") || Is(t, b, "OFF")) { i = b; continue; }
            }
            if (Is(k, "dbo") && a < t.Count && t[a].S == ".") { i = a; continue; }
            if ((Is(k, "WITH") && a < t.Count && t[a].S == "(" && Hint(t, Skip(t, a + 1))) || (k.S == "(" && Hint(t, a)))
            {
                i = Close(t, k.S == "(" ? i : a); continue;
            }
            if (k.K == 'w' && a < t.Count && t[a].S == "(")
            {
                if (Is(k, "ISNULL")) { r.Add(new("IFNULL", 'w')); continue; }
                if (Is(k, "GETDATE")) { r.Add(new("NOW", 'w')); continue; }
                if (Is(k, "SCOPE_IDENTITY")) { r.AddRange(Lex(Identity)); i = Close(t, a); continue; }
            }
            if (k.K == 'v' && k.S.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { r.AddRange(Lex(Identity)); continue; }
            r.Add(k);
        }
        for (int i = 0; i < r.Count; i++) if (Is(r[i], "CAST")) Cast(r, i);
        Concat(r);
        for (int i = r.Count - 1; i >= 0; i--) if (Is(r[i], "SELECT")) Top(r, i);
        for (int i = r.Count - 1; i >= 0; i--) if (Is(r[i], "FROM") || Is(r[i], "JOIN")) TableFunction(r, i);
        return r;
    }

    const string Identity = "CAST(LAST_INSERT_ID() AS DECIMAL(38,0))";

    static bool Hint(List<Tok> t, int i) => i < t.Count && t[i].K == 'w' && Hints.Contains(t[i].S);

    /// <summary>Index of the AS directly inside the '(' at p, or of its ')' when there is none.</summary>
    static int As(List<Tok> t, int p)
    {
        for (int i = p, d = 0; i < t.Count; i++)
        {
            if (t[i].S == "(") d++;
            else if (t[i].S == ")" && --d == 0) return i;
            else if (d == 1 && Is(t[i], "AS")) return i;
        }
        return t.Count;
    }

    static bool CharType(List<Tok> t, int i) => Is(t, i, "CHAR") || Is(t, i, "NCHAR") || Is(t, i, "VARCHAR") || Is(t, i, "NVARCHAR");

    /// <summary>CAST(x AS [N]VARCHAR[(n | MAX)]) → CAST(x AS CHAR[(n)]): MariaDB takes no NVARCHAR, and no VARCHAR without a length.</summary>
    static void Cast(List<Tok> t, int c)
    {
        int p = Skip(t, c + 1);
        if (p >= t.Count || t[p].S != "(") return;
        int ty = Skip(t, As(t, p) + 1);
        if (!Is(t, ty, "VARCHAR") && !Is(t, ty, "NVARCHAR")) return;
        t[ty] = new("CHAR", 'w');
        int a = Skip(t, ty + 1);
        if (a < t.Count && t[a].S == "(" && Is(t, Skip(t, a + 1), "MAX")) t.RemoveRange(a, Close(t, a) + 1 - a);
    }

    static readonly HashSet<string> NotOperand = new(StringComparer.OrdinalIgnoreCase)
        { "FROM", "AND", "OR", "NOT", "AS", "CASE", "WHEN", "THEN", "IN", "IS", "VALUES", "LIKE", "BETWEEN", "EXISTS", "DISTINCT", "TOP", "BY", "INTO" };
    static readonly HashSet<string> StringFunctions = new(StringComparer.OrdinalIgnoreCase)
        { "CONCAT", "LTRIM", "RTRIM", "TRIM", "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "UPPER", "LOWER", "STUFF", "REPLICATE", "SPACE", "STR", "CHAR", "NCHAR", "REVERSE" };

    /// <summary>End (exclusive) of the operand starting at i: a literal, a variable, a name a.b, a call f(…) or a (…) group; -1 if none starts there.</summary>
    static int Operand(List<Tok> t, int i)
    {
        if (i >= t.Count) return -1;
        var k = t[i];
        if (k.K == 's' || k.K == 'v') return i + 1;
        if (k.S == "(") return Math.Min(Close(t, i) + 1, t.Count);
        if (k.K != 'w' || StmtWords.Contains(k.S) || NotAlias.Contains(k.S) || NotOperand.Contains(k.S)) return -1;
        int e = i + 1;
        while (e + 1 < t.Count && t[e].S == "." && t[e + 1].K == 'w') e += 2;
        int a = Skip(t, e);
        return a < t.Count && t[a].S == "(" ? Math.Min(Close(t, a) + 1, t.Count) : e;
    }

    /// <summary>The operands of the a + b + … chain that starts at i, as [a, b) ranges.</summary>
    static List<(int a, int b)> Chain(List<Tok> t, int i)
    {
        var r = new List<(int a, int b)>();
        for (int e; (e = Operand(t, i)) >= 0; i = Skip(t, i + 1))
        {
            r.Add((i, e));
            i = Skip(t, e);
            if (i >= t.Count || t[i].S != "+") break;
        }
        return r;
    }

    /// <summary>Whether the operand at a is a string: a literal, a cast or convert to a character type, a string function,
    /// or ISNULL, COALESCE or a (…) over one.</summary>
    static bool Stringy(List<Tok> t, int a)
    {
        if (t[a].K == 's') return true;
        int p = t[a].S == "(" ? a : Skip(t, a + 1);
        if (p >= t.Count || t[p].S != "(") return false;
        if (Is(t[a], "CAST")) return CharType(t, Skip(t, As(t, p) + 1));
        if (Is(t[a], "CONVERT")) return CharType(t, Skip(t, p + 1));
        if (p == a || Is(t[a], "IFNULL") || Is(t[a], "COALESCE"))
            return Args(t, p).Any(x => Chain(t, Skip(t, x.a)).Any(o => Stringy(t, o.a)));
        return StringFunctions.Contains(t[a].S);
    }

    /// <summary>a + b + … with a string operand → CONCAT(a, b, …), as MariaDB's + only adds numbers; a numeric + stays.</summary>
    static void Concat(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            var c = Chain(t, i);
            if (c.Count < 2 || !c.Any(x => Stringy(t, x.a))) continue;
            var call = new List<Tok> { new("CONCAT", 'w'), new("(", 'p') };
            foreach (var (a, b) in c)
            {
                if (call.Count > 2) call.Add(new(",", 'p'));
                call.AddRange(t.GetRange(a, b - a));
            }
            call.Add(new(")", 'p'));
            t.RemoveRange(i, c[^1].b - i);
            t.InsertRange(i, call);
        }
    }

    /// <summary>SELECT [DISTINCT] TOP n / TOP (n) … → SELECT [DISTINCT] … LIMIT n at the end of that SELECT.</summary>
    static void Top(List<Tok> t, int sel)
    {
        int i = Skip(t, sel + 1);
        if (Is(t, i, "DISTINCT")) i = Skip(t, i + 1);
        if (!Is(t, i, "TOP")) return;
        int a = Skip(t, i + 1); if (a >= t.Count) return;
        int b = t[a].S == "(" ? Close(t, a) : a;
        string n = t[a].S == "(" ? Text(t, a + 1, b) : t[a].S;
        t.RemoveRange(i, b + 1 - i);
        int e = SelectEnd(t, i);
        while (e > i && t[e - 1].K == ' ') e--;
        t.InsertRange(e, new[] { new Tok(" LIMIT ", 'w'), new Tok(n, 'w') });
        // MariaDB takes no LIMIT directly in an IN/ANY/ALL subquery: wrap it in a derived table.
        int p = Prev(t, sel), q = Prev(t, p);
        if (p >= 0 && t[p].S == "(" && q >= 0 && (Is(t[q], "IN") || Is(t[q], "ANY") || Is(t[q], "ALL") || Is(t[q], "SOME")))
        {
            t.Insert(e + 2, new Tok(") _top", 'w'));
            t.Insert(sel, new Tok("SELECT * FROM (", 'w'));
        }
    }

    static int Prev(List<Tok> t, int i) { i--; while (i >= 0 && t[i].K == ' ') i--; return i; }

    static int SelectEnd(List<Tok> t, int i)
    {
        Tok prev = default;
        for (int d = 0, cs = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.S == "(") d++;
            else if (k.S == ")") { if (d == 0) return i; d--; }
            else if (d == 0)
            {
                if (k.S == ";") return i;
                if (Is(k, "CASE")) cs++;
                else if (Is(k, "END")) { if (cs > 0) cs--; else return i; }
                else if (Is(k, "ELSE") && cs == 0) return i;
                else if (IsStmtWord(k) && !Is(k, "SET") && !Is(prev, "UNION") && !Is(prev, "ALL")) return i;
            }
            if (k.K != ' ') prev = k;
        }
        return t.Count;
    }

    /// <summary>FROM name(a, b) → FROM (SELECT * FROM name_v WHERE p_1 = a AND (b IS NULL OR p_2 = b)) name (db/ defines the view).</summary>
    static void TableFunction(List<Tok> t, int from)
    {
        int w = Skip(t, from + 1), p = Skip(t, w + 1);
        if (w >= t.Count || t[w].K != 'w' || p >= t.Count || t[p].S != "(") return;
        int c = Close(t, p);
        var args = Args(t, p).Select(x => Text(t, x.a, x.b)).ToList();
        var sql = new StringBuilder($"(SELECT * FROM {t[w].S}_v WHERE ");
        for (int i = 0; i < args.Count; i++)
            sql.Append(i == 0 ? $"p_1 = {args[0]}" : $" AND ({args[i]} IS NULL OR p_{i + 1} = {args[i]})");
        sql.Append(')');
        int al = Skip(t, c + 1);
        if (al >= t.Count || !(Is(t[al], "AS") || (t[al].K == 'w' && !NotAlias.Contains(t[al].S)))) sql.Append(' ').Append(t[w].S);
        t.RemoveRange(w, c + 1 - w);
        t.InsertRange(w, Lex(sql.ToString()));
    }

    /// <summary>The arguments of the (…) at p, as [a, b) ranges split at its own commas.</summary>
    static List<(int a, int b)> Args(List<Tok> t, int p)
    {
        var r = new List<(int a, int b)>(); int c = Close(t, p), s = p + 1;
        for (int i = p + 1, d = 0; i <= c && i < t.Count; i++)
        {
            if (t[i].S == "(") d++; else if (t[i].S == ")") d--;
            if ((d == 0 && t[i].S == ",") || i == c) { r.Add((s, i)); s = i + 1; }
        }
        return r;
    }

    /// <summary>End of the statement starting at i: a ';', or an END / ELSE that closes it, at depth 0.</summary>
    public static int StmtEnd(List<Tok> t, int i, int end)
    {
        for (int d = 0, cs = 0; i < end; i++)
        {
            var k = t[i];
            if (k.S == "(") d++;
            else if (k.S == ")") d--;
            else if (d == 0)
            {
                if (k.S == ";") return i;
                if (Is(k, "CASE")) cs++;
                else if (Is(k, "END")) { if (cs > 0) cs--; else return i; }
                else if (Is(k, "ELSE") && cs == 0) return i;
            }
        }
        return end;
    }

    /// <summary>Index of the END that closes the BEGIN at i.</summary>
    public static int MatchEnd(List<Tok> t, int i, int end)
    {
        for (int d = 0, cs = 0; i < end; i++)
        {
            if (IsBlockBegin(t, i)) d++;
            else if (Is(t[i], "CASE")) cs++;
            else if (Is(t[i], "END")) { if (cs > 0) cs--; else if (--d == 0) return i; }
        }
        throw new TdsError(102, "Incorrect syntax near the end of the batch: BEGIN without END.");
    }

    public static bool IsBlockBegin(List<Tok> t, int i)
    {
        if (!Is(t, i, "BEGIN")) return false;
        int a = Skip(t, i + 1);
        return !(Is(t, a, "TRAN") || Is(t, a, "TRANSACTION"));
    }
}

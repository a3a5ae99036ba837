// Stand-in for SQL Server, used because SQL Server can't be had on this machine.
// Runs the T-SQL the site sends on SQLite: statement splitting, translation of the shapes
// LINQ to SQL emits, stored procedures kept in the data file, result sets and row counts.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// The SQLite data file; created from db/*.sql (in name order, batches split on GO) when missing.
class Store
{
    public readonly string File;
    public HashSet<string> StringColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    public Store(string file)
    {
        string root = FindRoot();
        File = Path.GetFullPath(file ?? Path.Combine(root ?? ".", "stubs", "SqlServer", "data", "KIBALIBASE.db"));
        if (!System.IO.File.Exists(File))
        {
            if (root == null) throw new Exception("db/ not found: run from the project tree");
            try { Create(Path.Combine(root, "db")); }
            catch { SqliteConnection.ClearAllPools(); System.IO.File.Delete(File); throw; }
        }
        LoadColumns();
    }

    static string FindRoot()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "db")) && Directory.Exists(Path.Combine(d.FullName, "stubs", "SqlServer")))
                    return d.FullName;
        return null;
    }

    public SqliteConnection Open()
    {
        var c = new SqliteConnection("Data Source=" + File + ";Pooling=False;Default Timeout=30");
        c.Open();
        Exec(c, "PRAGMA busy_timeout=30000");
        Exec(c, "PRAGMA foreign_keys=ON");
        return c;
    }

    public static void Exec(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    void Create(string dbDir)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(File));
        using (var c = Open())
        {
            Exec(c, "PRAGMA journal_mode=WAL");
            Exec(c, "CREATE TABLE __procedures (Name TEXT PRIMARY KEY COLLATE NOCASE, Params TEXT, Body TEXT)");
        }
        using var s = new Session(this, 0);
        foreach (var f in Directory.GetFiles(dbDir, "*.sql").OrderBy(x => x, StringComparer.Ordinal))
            foreach (var batch in Regex.Split(System.IO.File.ReadAllText(f), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                var o = new Out(new W(), false, s);
                s.Run(batch, new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase), o);
                if (o.Failed != null) throw new Exception(Path.GetFileName(f) + ": " + o.Failed + "\n" + batch.Trim());
            }
        Console.WriteLine("created " + File + " from " + dbDir);
    }

    void LoadColumns()
    {
        using var c = Open();
        using var cmd = c.CreateCommand();
        cmd.CommandText = "SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'";
        using var r = cmd.ExecuteReader();
        while (r.Read())
        {
            string type = r.GetString(1).ToUpperInvariant();
            if (type.Contains("CHAR") || type.Contains("TEXT")) StringColumns.Add(r.GetString(0));
        }
    }
}

// One client's SQLite connection and transaction state.
class Session : IDisposable
{
    static long transactions;
    readonly Store store;
    readonly int id;
    readonly SqliteConnection db;
    long tran;

    public Session(Store store, int id) { this.store = store; this.id = id; db = store.Open(); }
    public void Dispose() => db.Dispose();

    public void Reset()
    {
        if (tran != 0) { Store.Exec(db, "ROLLBACK"); tran = 0; }
    }

    public void Begin(Out o)
    {
        // BEGIN IMMEDIATE inside an open transaction makes SQLite raise an error, so a nested
        // BEGIN fails here, whereas SQL Server nests it and raises @@TRANCOUNT.
        Store.Exec(db, "BEGIN IMMEDIATE");
        tran = Interlocked.Increment(ref transactions);
        var t = new W(); t.Byte(8); t.Byte(8); t.Long(tran); t.Byte(0);
        o.Writer.Token(0xE3, t);
        o.Done(0, 0, false);
    }

    public void Commit(Out o) => End(o, "COMMIT", 10);
    public void Rollback(Out o) => End(o, "ROLLBACK", 9);

    void End(Out o, string sql, int env)
    {
        Store.Exec(db, sql);
        var t = new W(); t.Byte(env); t.Byte(0); t.Byte(8); t.Long(tran);
        tran = 0;
        o.Writer.Token(0xE3, t);
        o.Done(0, 0, false);
    }

    public void Rpc(string proc, List<Param> list, Out o)
    {
        var prms = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            // The second argument, which holds the parameter definitions, is skipped, so each
            // parameter keeps the kind it was sent with, whereas SQL Server checks the values
            // against those declarations.
            foreach (var p in list.Skip(2)) prms[p.Name] = p;
            Run(list[0].Value as string, prms, o);
        }
        else if (proc.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) Reset();
        else
        {
            if (Program.Trace) Console.Error.WriteLine("[" + id + "] RPC " + proc + Describe(list));
            try { CallProc(proc, list.Select(p => (p.Name.Length > 0 ? p.Name : null, p)).ToList(), o); }
            catch (Exception e) { o.Fail(e); }
        }
    }

    static string Describe(IEnumerable<Param> ps) => string.Concat(ps.Select(p => "\n    " + p.Name + " = " + (p.Value == null ? "NULL" : "'" + p.Value + "'") + " (" + p.Kind + (p.Output ? ", output" : "") + ")"));

    // Runs one batch; the first failing statement ends it with an ERROR token.
    public void Run(string sql, Dictionary<string, Param> prms, Out o)
    {
        if (Program.Trace) Console.Error.WriteLine("[" + id + "] SQL: " + sql + Describe(prms.Values));
        var toks = Lexer.Lex(sql);
        try
        {
            if (toks.Count > 2 && (toks[0].Is("CREATE") || toks[0].Is("ALTER")) && (toks[1].Is("PROC") || toks[1].Is("PROCEDURE")))
            {
                CreateProc(sql, toks);
                o.Done(0, 0, false);
                return;
            }
            foreach (var st in Lexer.Split(toks)) Statement(st, prms, o);
        }
        catch (Exception e) { o.Fail(e); }
    }

    void Statement(List<Tok> st, Dictionary<string, Param> prms, Out o)
    {
        string kw = st[0].Text.ToUpperInvariant();
        switch (kw)
        {
            // A SET statement only sends a DONE token, so options such as NOCOUNT and assignments
            // such as SET @x = 1 have no effect here, unlike SQL Server, which applies them.
            case "SET": o.Done(0, 0, false); break;
            case "EXEC": case "EXECUTE": Exec(st, prms, o); break;
            case "BEGIN": Begin(o); break;
            case "COMMIT": Commit(o); break;
            case "ROLLBACK": Rollback(o); break;
            default: Sqlite(st, prms, o, kw); break;
        }
    }

    // EXEC [@ret =] [dbo].[Proc] [@Name =] value, ...
    void Exec(List<Tok> st, Dictionary<string, Param> prms, Out o)
    {
        int i = 1;
        string ret = null;
        if (st.Count > 2 && st[1].Type == T.Param && st[2].Text == "=") { ret = st[1].Text; i = 3; }
        string name = null;
        for (; i < st.Count && (st[i].Type == T.Word || st[i].Type == T.Ident || st[i].Text == "."); i++)
            if (st[i].Text != ".") name = Lexer.Unquote(st[i].Text);
        var args = new List<(string, Param)>();
        while (i < st.Count)
        {
            string argName = null;
            if (st[i].Type == T.Param && i + 1 < st.Count && st[i + 1].Text == "=") { argName = st[i].Text; i += 2; }
            var k = st[i++];
            Param v;
            if (k.Type == T.Param) v = prms.TryGetValue(k.Text, out var p) ? p : throw new Exception("Must declare the scalar variable \"" + k.Text + "\".");
            else if (k.Type == T.Str) v = new Param { Kind = Kind.String, Value = k.Text.Substring(1, k.Text.Length - 2).Replace("''", "'") };
            else if (k.Type == T.Num) v = k.Text.Contains('.') ? new Param { Kind = Kind.Float, Value = double.Parse(k.Text, CultureInfo.InvariantCulture) } : new Param { Kind = Kind.Int, Value = long.Parse(k.Text) };
            else v = new Param { Kind = Kind.String };
            args.Add((argName, v));
            if (i < st.Count && st[i].Text == ",") i++;
        }
        CallProc(name, args, o);
        // The return variable is always set to 0, whereas SQL Server gives it the value of the
        // procedure's RETURN statement.
        if (ret != null && prms.TryGetValue(ret, out var r)) r.Value = 0L;
    }

    void CallProc(string name, List<(string, Param)> args, Out o)
    {
        string names, body;
        using (var cmd = db.CreateCommand())
        {
            cmd.CommandText = "SELECT Params, Body FROM __procedures WHERE Name = @n";
            cmd.Parameters.AddWithValue("@n", name);
            using var r = cmd.ExecuteReader();
            if (!r.Read()) throw new Exception("Could not find stored procedure '" + name + "'.");
            names = r.GetString(0); body = r.GetString(1);
        }
        var declared = names.Split(',', StringSplitOptions.RemoveEmptyEntries);
        var prms = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        // CREATE PROCEDURE keeps only the parameter names, not their types or defaults. An omitted
        // argument therefore becomes a string-kind Param with no value set instead of its declared
        // default, and SQL Server's error for a missing parameter without a default is not raised.
        foreach (var n in declared) prms[n] = new Param { Kind = Kind.String };
        for (int k = 0; k < args.Count; k++)
        {
            string n = args[k].Item1 ?? (k < declared.Length ? declared[k] : throw new Exception("Procedure " + name + " has too many arguments specified."));
            if (!n.StartsWith("@")) n = "@" + n;
            prms[n] = args[k].Item2;
        }
        if (Program.Trace) Console.Error.WriteLine("[" + id + "] EXEC " + name + Describe(prms.Values));
        foreach (var st in Lexer.Split(Lexer.Lex(body))) Statement(st, prms, o);
    }

    // CREATE PROCEDURE [dbo].[Name] @A type, @B type AS [BEGIN] body [END]
    void CreateProc(string sql, List<Tok> t)
    {
        int i = 2;
        string name = null;
        for (; i < t.Count && !t[i].Is("AS") && t[i].Type != T.Param && t[i].Text != "("; i++)
            if (t[i].Text != ".") name = Lexer.Unquote(t[i].Text);
        var names = new List<string>();
        int depth = 0;
        for (; i < t.Count && !(depth == 0 && t[i].Is("AS")); i++)
        {
            if (t[i].Text == "(") depth++;
            if (t[i].Text == ")") depth--;
            if (t[i].Type == T.Param) names.Add(t[i].Text);
        }
        int start = i + 1, end = t.Count - 1;
        if (t[start].Is("BEGIN") && t[end].Is("END")) start++; else end++;
        string body = end < t.Count ? sql.Substring(t[start].Pos, t[end].Pos - t[start].Pos) : sql.Substring(t[start].Pos);
        using var cmd = db.CreateCommand();
        cmd.CommandText = "INSERT OR REPLACE INTO __procedures (Name, Params, Body) VALUES (@n, @p, @b)";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.Parameters.AddWithValue("@p", string.Join(",", names));
        cmd.Parameters.AddWithValue("@b", body.Trim());
        cmd.ExecuteNonQuery();
    }

    void Sqlite(List<Tok> st, Dictionary<string, Param> prms, Out o, string kw)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = Translator.Translate(st, prms, store.StringColumns);
        if (Program.Trace) Console.Error.WriteLine("  sqlite: " + cmd.CommandText);
        foreach (var name in st.Where(x => x.Type == T.Param && !x.Text.StartsWith("@@")).Select(x => x.Text).Distinct())
        {
            if (!prms.TryGetValue(name, out var p)) throw new Exception("Must declare the scalar variable \"" + name + "\".");
            cmd.Parameters.AddWithValue(name, ToSqlite(p.Value));
        }
        using var r = cmd.ExecuteReader();
        if (r.FieldCount == 0)
        {
            bool dml = kw == "INSERT" || kw == "UPDATE" || kw == "DELETE";
            o.Done(kw == "INSERT" ? 0xC3 : kw == "DELETE" ? 0xC4 : kw == "UPDATE" ? 0xC5 : 0, r.RecordsAffected, dml);
            return;
        }
        int n = r.FieldCount;
        var decl = new string[n];
        for (int i = 0; i < n; i++)
            try { decl[i] = r.GetDataTypeName(i); } catch { }
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[n];
            r.GetValues(row);
            rows.Add(row);
        }
        var w = o.Writer;
        var kinds = new Kind[n];
        w.Byte(0x81); w.UShort(n);
        for (int i = 0; i < n; i++)
        {
            kinds[i] = KindOf(decl[i], rows, i);
            // Each column is sent with user type 0 and flags 1, so every column is reported
            // nullable whatever the table declares, unlike SQL Server.
            w.Int(0); w.UShort(1); w.TypeInfo(kinds[i]); w.BVarChar(r.GetName(i));
        }
        foreach (var row in rows)
        {
            w.Byte(0xD1);
            for (int i = 0; i < n; i++) w.Value(kinds[i], row[i]);
        }
        o.Done(0xC1, rows.Count, true);
    }

    // Declared column type when the column comes from a table, else what the values are.
    static Kind KindOf(string decl, List<object[]> rows, int i)
    {
        string d = (decl ?? "").ToUpperInvariant();
        if (d != "INTEGER" && d != "REAL" && d != "TEXT" && d != "BLOB")
        {
            if (d.StartsWith("BIGINT")) return Kind.BigInt;
            if (d.Contains("INT")) return Kind.Int;
            if (d.StartsWith("BIT")) return Kind.Bit;
            if (d.Contains("FLOAT") || d.Contains("REAL") || d.Contains("DOUBLE") || d.Contains("DEC") || d.Contains("NUMERIC") || d.Contains("MONEY")) return Kind.Float;
            if (d == "DATE") return Kind.Date;
            if (d.Contains("DATE") || d.Contains("TIME")) return Kind.DateTime;
            if (d.Contains("CHAR") || d.Contains("TEXT")) return Kind.String;
        }
        Kind? k = null;
        foreach (var row in rows)
        {
            var v = row[i];
            if (v is string) return Kind.String;
            if (v is byte[]) return Kind.Binary;
            if (v is double) k = Kind.Float;
            else if (v is long l && k != Kind.Float) k = l >= int.MinValue && l <= int.MaxValue && k != Kind.BigInt ? Kind.Int : Kind.BigInt;
        }
        return k ?? (d == "INTEGER" ? Kind.Int : d == "REAL" ? Kind.Float : Kind.String);
    }

    const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

    static object ToSqlite(object v) => v switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        DateTime t => t.ToString(DateFormat, CultureInfo.InvariantCulture),
        _ => v
    };

    public static DateTime ToDate(object v) => v is DateTime t ? t : DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
}

enum T { Word, Ident, Str, Num, Param, Op }

class Tok
{
    public T Type;
    public string Text;
    public int Pos;
    public Tok(T type, string text, int pos = -1) { Type = type; Text = text; Pos = pos; }
    public bool Is(string word) => Type == T.Word && Text.Equals(word, StringComparison.OrdinalIgnoreCase);
}

static class Lexer
{
    public static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i], next = i + 1 < s.Length ? s[i + 1] : '\0';
            int st = i;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && next == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && next == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                for (i++; i < s.Length; i++)
                    if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) i++; else break; }
                i++;
                list.Add(new Tok(T.Ident, s.Substring(st, Math.Min(i, s.Length) - st), st));
                continue;
            }
            if ((c == 'N' || c == 'n') && next == '\'') { st = ++i; c = '\''; }
            if (c == '\'')
            {
                for (i++; i < s.Length; i++)
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else break; }
                i++;
                list.Add(new Tok(T.Str, s.Substring(st, Math.Min(i, s.Length) - st), st));
                continue;
            }
            if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
            {
                for (i++; i < s.Length && (char.IsLetterOrDigit(s[i]) || "_@#$".Contains(s[i])); i++) { }
                list.Add(new Tok(c == '@' ? T.Param : T.Word, s.Substring(st, i - st), st));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
            {
                for (i++; i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.'); i++) { }
                list.Add(new Tok(T.Num, s.Substring(st, i - st), st));
                continue;
            }
            string two = s.Substring(i, Math.Min(2, s.Length - i));
            i += two is "<=" or ">=" or "<>" or "!=" or "||" ? 2 : 1;
            list.Add(new Tok(T.Op, s.Substring(st, i - st), st));
        }
        return list;
    }

    public static string Unquote(string s) => s.Length > 1 && (s[0] == '[' || s[0] == '"') ? s.Substring(1, s.Length - 2) : s;

    // T-SQL needs no ';' between statements: a new one starts at a statement keyword at depth 0.
    public static List<List<Tok>> Split(List<Tok> toks)
    {
        var res = new List<List<Tok>>();
        var cur = new List<Tok>();
        int depth = 0;
        foreach (var t in toks)
        {
            if (t.Text == ";" && depth == 0) { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); continue; }
            if (t.Text == "(") depth++;
            if (t.Text == ")") depth--;
            if (depth == 0 && cur.Count > 0 && t.Type == T.Word && Starts(t.Text.ToUpperInvariant(), cur))
            {
                res.Add(cur);
                cur = new List<Tok>();
            }
            cur.Add(t);
        }
        if (cur.Count > 0) res.Add(cur);
        return res;
    }

    static bool Starts(string w, List<Tok> cur)
    {
        string first = cur[0].Text.ToUpperInvariant(), prev = cur[^1].Text.ToUpperInvariant();
        switch (w)
        {
            case "SELECT":
                return prev != "UNION" && prev != "ALL" && prev != "EXCEPT" && prev != "INTERSECT"
                    && !(first == "INSERT" && !cur.Any(x => x.Is("VALUES")));
            case "SET": return first != "UPDATE";
            case "INSERT": case "UPDATE": case "DELETE": case "EXEC": case "EXECUTE": case "DECLARE":
            case "BEGIN": case "COMMIT": case "ROLLBACK": case "CREATE": case "DROP": case "ALTER":
                return true;
            default: return false;
        }
    }
}

// T-SQL -> SQLite for one statement.
static class Translator
{
    static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "SUBSTR", "REPLACE", "STRFTIME", "CAST", "IFNULL", "COALESCE" };

    public static string Translate(List<Tok> st, Dictionary<string, Param> prms, HashSet<string> stringCols)
    {
        var t = new List<Tok>(st);
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if ((k.Type == T.Word || k.Type == T.Ident) && Lexer.Unquote(k.Text).Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Text == ".")
            { t.RemoveRange(i, 2); i--; continue; }
            bool call = i + 1 < t.Count && t[i + 1].Text == "(";
            if (k.Is("SELECT")) Top(t, i);
            else if (k.Is("CONVERT") && call) Convert(t, i);
            else if (k.Is("SCOPE_IDENTITY")) t[i] = W("last_insert_rowid");
            else if (k.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { t[i] = W("last_insert_rowid"); t.InsertRange(i + 1, new[] { Op("("), Op(")") }); }
            else if (k.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) { t[i] = W("changes"); t.InsertRange(i + 1, new[] { Op("("), Op(")") }); }
            else if ((k.Is("LEN") || k.Is("DATALENGTH")) && call) t[i] = W("length");
            else if (k.Is("ISNULL") && call) t[i] = W("ifnull");
            else if (k.Is("SUBSTRING") && call) t[i] = W("substr");
            else if (k.Is("GETDATE") && call) { t[i] = W("strftime"); t.InsertRange(i + 2, new[] { S("%Y-%m-%d %H:%M:%f"), Op(","), S("now"), Op(","), S("localtime") }); }
            else if (k.Is("DATEPART") && call) DatePart(t, i);
        }
        for (int i = 1; i < t.Count - 1; i++)
            if (t[i].Text == "+" && (IsString(t, i - 1, true, prms, stringCols) || IsString(t, i + 1, false, prms, stringCols)))
                t[i] = Op("||");
        string sql = string.Join(" ", t.Select(x => x.Text));
        if (st.Count > 1 && st[0].Is("CREATE") && st[1].Is("TABLE"))
        {
            // Only INT IDENTITY(seed, step) PRIMARY KEY is rewritten, to AUTOINCREMENT. The seed
            // and step are dropped, so keys start at 1 and rise by 1 whatever SQL Server would
            // have used.
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)((?:\s+NOT\s+NULL)?)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT$1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(N?VARCHAR|N?CHAR)\s*\(\s*(\d+|MAX)\s*\)|\bN?TEXT\b", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
        }
        return sql;
    }

    static Tok W(string s) => new Tok(T.Word, s);
    static Tok Op(string s) => new Tok(T.Op, s);
    static Tok S(string s) => new Tok(T.Str, "'" + s + "'");

    static int Match(List<Tok> t, int open)
    {
        for (int d = 0, i = open; i < t.Count; i++)
        {
            if (t[i].Text == "(") d++;
            if (t[i].Text == ")" && --d == 0) return i;
        }
        throw new Exception("Unbalanced parentheses");
    }

    static int MatchBack(List<Tok> t, int close)
    {
        for (int d = 0, i = close; i >= 0; i--)
        {
            if (t[i].Text == ")") d++;
            if (t[i].Text == "(" && --d == 0) return i;
        }
        throw new Exception("Unbalanced parentheses");
    }

    static int TopComma(List<Tok> t, int from, int to)
    {
        for (int d = 0, i = from; i < to; i++)
        {
            if (t[i].Text == "(") d++;
            if (t[i].Text == ")") d--;
            if (d == 0 && t[i].Text == ",") return i;
        }
        return to;
    }

    // SELECT [DISTINCT] TOP (n) ... -> SELECT [DISTINCT] ... LIMIT (n) at the end of that SELECT
    static void Top(List<Tok> t, int i)
    {
        int j = i + 1;
        if (j < t.Count && t[j].Is("DISTINCT")) j++;
        if (j + 1 >= t.Count || !t[j].Is("TOP")) return;
        List<Tok> limit;
        if (t[j + 1].Text == "(") { int k = Match(t, j + 1); limit = t.GetRange(j + 2, k - j - 2); t.RemoveRange(j, k - j + 1); }
        else { limit = new List<Tok> { t[j + 1] }; t.RemoveRange(j, 2); }
        int end = t.Count;
        for (int d = 0, m = i + 1; m < t.Count; m++)
        {
            if (t[m].Text == "(") d++;
            if (t[m].Text == ")" && d-- == 0) { end = m; break; }
        }
        t.InsertRange(end, new[] { W("LIMIT"), Op("(") }.Concat(limit).Append(Op(")")));
    }

    // CONVERT(type, expr[, style]) -> CAST(expr AS affinity); dates are kept as stored text
    static void Convert(List<Tok> t, int i)
    {
        // The optional style argument is read past and dropped, so CONVERT(varchar, d, 103) gives
        // the stored text unchanged instead of the styled string SQL Server returns.
        int close = Match(t, i + 1), comma = TopComma(t, i + 2, close), end = TopComma(t, comma + 1, close);
        string type = Lexer.Unquote(t[i + 2].Text).ToUpperInvariant();
        var expr = t.GetRange(comma + 1, end - comma - 1);
        string to = type.Contains("INT") || type == "BIT" ? "INTEGER"
            : type is "FLOAT" or "REAL" or "DECIMAL" or "NUMERIC" or "MONEY" ? "REAL"
            : type.Contains("CHAR") || type.Contains("TEXT") ? "TEXT" : null;
        var repl = to == null ? new[] { Op("(") }.Concat(expr).Append(Op(")"))
            : new[] { W("CAST"), Op("(") }.Concat(expr).Concat(new[] { W("AS"), W(to), Op(")") });
        t.RemoveRange(i, close - i + 1);
        t.InsertRange(i, repl.ToList());
    }

    // DATEPART(part, expr) -> CAST(strftime('%x', expr) AS INTEGER)
    static void DatePart(List<Tok> t, int i)
    {
        int close = Match(t, i + 1);
        string part = Lexer.Unquote(t[i + 2].Text).ToLowerInvariant();
        // Only these parts are mapped: week, weekday, quarter, millisecond and the rest throw
        // here, while SQL Server accepts them.
        string f = part switch
        {
            "year" or "yy" or "yyyy" => "%Y", "month" or "mm" or "m" => "%m", "day" or "dd" or "d" => "%d",
            "hour" or "hh" => "%H", "minute" or "mi" or "n" => "%M", "second" or "ss" or "s" => "%S",
            "dayofyear" or "dy" or "y" => "%j", _ => throw new Exception("DATEPART " + part + " not supported")
        };
        var expr = t.GetRange(i + 4, close - i - 4);
        t.RemoveRange(i, close - i + 1);
        t.InsertRange(i, new[] { W("CAST"), Op("("), W("strftime"), Op("("), S(f), Op(",") }.Concat(expr).Concat(new[] { Op(")"), W("AS"), W("INTEGER"), Op(")") }).ToList());
    }

    // Whether the operand of '+' at p (left or right of it) is a string, so '+' means concatenation.
    static bool IsString(List<Tok> t, int p, bool left, Dictionary<string, Param> prms, HashSet<string> cols)
    {
        var k = t[p];
        if (k.Type == T.Str) return true;
        if (k.Type == T.Param) return prms.TryGetValue(k.Text, out var v) && v.Kind == Kind.String;
        if (left && k.Text == ")")
        {
            int open = MatchBack(t, p);
            return open > 0 && StringFunctions.Contains(t[open - 1].Text) ? IsStringCall(t, open - 1, p, prms, cols) : IsStringGroup(t, open, p, prms, cols);
        }
        if (!left && k.Text == "(") return IsStringGroup(t, p, Match(t, p), prms, cols);
        if (!left && p + 1 < t.Count && t[p + 1].Text == "(" && StringFunctions.Contains(k.Text)) return IsStringCall(t, p, Match(t, p + 1), prms, cols);
        if (k.Type == T.Word || k.Type == T.Ident)
        {
            if (!left) while (p + 2 < t.Count && t[p + 1].Text == ".") p += 2;
            return cols.Contains(Lexer.Unquote(t[p].Text));
        }
        return false;
    }

    static bool IsStringGroup(List<Tok> t, int open, int close, Dictionary<string, Param> prms, HashSet<string> cols)
    {
        for (int d = 0, i = open + 1; i < close; i++)
        {
            if (t[i].Text == "(") d++;
            if (t[i].Text == ")") d--;
            if (d == 0 && t[i].Text == "||") return true;
        }
        return open + 1 < close && IsString(t, open + 1, false, prms, cols);
    }

    static bool IsStringCall(List<Tok> t, int name, int close, Dictionary<string, Param> prms, HashSet<string> cols)
    {
        string f = t[name].Text.ToUpperInvariant();
        if (f == "CAST") return t[close - 1].Text.Equals("TEXT", StringComparison.OrdinalIgnoreCase);
        if (f == "IFNULL" || f == "COALESCE") return IsString(t, name + 2, false, prms, cols);
        return true;
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace PluginInterface
{
    /// <summary>The plug-in's data helper (FormPlugin.DBRes). The host sets <see cref="conn"/> to the open connection.</summary>
    public class DBRes
    {
        public SqlConnection conn;
        readonly List<SqlParameter> queue = new List<SqlParameter>();

        /// <summary>Queues p for the next Fill only and returns it (callers set .Value on it).</summary>
        public SqlParameter AddParam(SqlParameter p) { queue.Add(p); return p; }

        /// <summary>A bare name (no white space) runs as a stored procedure, anything else as text.</summary>
        public bool Fill(DataSet ds, string text, string table)
            => Fill(ds, text, table, text.Trim().Any(char.IsWhiteSpace) ? CommandType.Text : CommandType.StoredProcedure);

        public bool Fill(DataSet ds, string text, string table, CommandType type) => Fill(ds, text, table, type, false, conn, null);

        /// <summary>Runs on cn inside tr. The table's rows are replaced (columns kept, or re-made when the result's differ);
        /// a result without rows still gives its columns; no key or identity schema is loaded. Errors go to SetOrShowErrMsg.</summary>
        public bool Fill(DataSet ds, string text, string table, CommandType type, bool unused, SqlConnection cn, SqlTransaction tr)
        {
            var ps = queue.ToArray();
            queue.Clear();
            var cmd = new SqlCommand(text, cn, tr) { CommandType = type };
            var old = ds.Tables[table];
            try
            {
                foreach (var p in ps) { if (p.Value == null) p.Value = DBNull.Value; cmd.Parameters.Add(p); }
                if (text.Contains("@c_num") && !cmd.Parameters.Contains("@c_num"))
                    cmd.Parameters.AddWithValue("@c_num", (object)FormPlugin.DefaultSettings.c_num ?? DBNull.Value);
                var t = new DataTable(table);
                new SqlDataAdapter(cmd).Fill(t);
                if (old == null) { ds.Tables.Add(t); return true; }
                old.Clear();
                if (old.Columns.Count != t.Columns.Count || t.Columns.Cast<DataColumn>().Any(c =>
                        old.Columns.IndexOf(c.ColumnName) != c.Ordinal || old.Columns[c.Ordinal].DataType != c.DataType))
                {
                    old.Columns.Clear();
                    foreach (DataColumn c in t.Columns) old.Columns.Add(c.ColumnName, c.DataType);
                }
                old.BeginLoadData();
                foreach (DataRow r in t.Rows) old.LoadDataRow(r.ItemArray, true);
                old.EndLoadData();
                return true;
            }
            catch (Exception ex)
            {
                if (old != null) old.Clear(); else ds.Tables.Add(table);
                FormPlugin.SetOrShowErrMsg(ex.Message);
                return false;
            }
            finally { cmd.Parameters.Clear(); cmd.Dispose(); }
        }
    }
}

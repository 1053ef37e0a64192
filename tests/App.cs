using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using PluginInterface;

namespace Sto_Product.Tests
{
    // Joins the plug-in as the host does (host/settings.ini, services from ./test) and reads the database beside it.
    public static class App
    {
        static readonly string connString;

        static App()
        {
            var settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini");
            Ui.Run(() => Host.Program.Configure(settings));
            foreach (var line in File.ReadAllLines(settings))
                if (line.StartsWith("ConnectionString=")) connString = line.Substring("ConnectionString=".Length);
        }

        public static void Init() { }

        /// <summary>Runs sql with @p0, @p1… bound to args and returns its first result.</summary>
        public static DataTable Query(string sql, params object[] args)
        {
            using (var c = new SqlConnection(connString))
            using (var cmd = new SqlCommand(sql, c))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                var t = new DataTable();
                new SqlDataAdapter(cmd).Fill(t);
                return t;
            }
        }

        public static object Scalar(string sql, params object[] args)
        {
            var t = Query(sql, args);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }
    }
}

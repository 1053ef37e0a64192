using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using PluginInterface;

namespace Sto_Product.Host
{
    // The host's part and no more: settings, connection and user for the plug-in, then PMain.
    public static class Program
    {
        /// <summary>Reads the settings file, opens the connection and sets FormPlugin's statics.</summary>
        public static void Configure(string settingsFile)
        {
            var s = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(settingsFile))
            {
                int i = line.IndexOf('=');
                if (i > 0 && !line.StartsWith("#")) s[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            var conn = new SqlConnection(s["ConnectionString"]);
            conn.Open();
            FormPlugin.DBRes.conn = conn;
            FormPlugin.UserID = int.Parse(s["UserID"]);
            FormPlugin.com_is_supplier = bool.Parse(s["com_is_supplier"]);
            FormPlugin.local_macAddress = MacAddress();
            var d = FormPlugin.DefaultSettings;
            d.c_num = s["c_num"];
            d.active_warehouse_id = int.Parse(s["active_warehouse_id"]);
            d.IsSamePriceChecked = bool.Parse(s["IsSamePriceChecked"]);
            d.is_use_sale_price_unit = bool.Parse(s["is_use_sale_price_unit"]);
            d.is_OF_DB = bool.Parse(s["is_OF_DB"]);
            d.FileArchive_DownloadURL = s["FileArchive_DownloadURL"];
            d.FileArchive_Folder = s["FileArchive_Folder"];
        }

        static string MacAddress()
        {
            foreach (var n in NetworkInterface.GetAllNetworkInterfaces())
                if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    return n.GetPhysicalAddress().ToString();
            return "";
        }

        /// <summary>No argument: PMain. A product id: PMain as a picker on it, shown modally as a calling program does, so that
        /// its own DialogResult closes it; the result is printed when it closes.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini"));
            var main = new PMain();
            if (args.Length > 0) { main.paramList = new object[] { int.Parse(args[0]) }; main.ShowDialog(); }
            else Application.Run(main);
            if (main.resultList != null) Console.WriteLine("id=" + main.resultList[0] + " IsDBChanged=" + main.resultList[1]);
        }
    }
}

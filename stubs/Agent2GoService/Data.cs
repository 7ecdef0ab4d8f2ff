// Stand-in for the company's database behind the web service: the tables of App_Data/data.xml,
// loaded once and kept in memory (changes live until the server stops), with the helpers that
// query them and pack results as the client unpacks them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;

namespace Agent2GoService
{
    public static class Data
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] Times = { "upd", "cdt", "crt", "sdt", "edt", "rdt" };
        public static readonly DataSet Db = Load();

        static DataSet Load()
        {
            var ds = new DataSet();
            ds.ReadXml(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "data.xml"));
            var start = DateTime.Now;
            foreach (DataTable t in ds.Tables)
                foreach (DataColumn c in t.Columns)
                    if (Times.Contains(c.ColumnName))
                        foreach (DataRow r in t.Rows)
                            r[c] = Text(start.AddMinutes(double.Parse(r[c].ToString(), Inv)));
            foreach (var c in new[] { "user.device", "user.wallseen", "user.avatar", "duty.img", "duty.rimg" })
            {
                var p = c.Split('.');
                if (!ds.Tables[p[0]].Columns.Contains(p[1]))
                    ds.Tables[p[0]].Columns.Add(p[1]);
            }
            return ds;
        }

        public static IEnumerable<DataRow> Rows(string table, int cid = 0)
        {
            return Db.Tables[table].Rows.Cast<DataRow>().Where(r => cid == 0 || I(r, "cid") == cid);
        }

        public static DataRow Find(string table, int cid, int id)
        {
            return Rows(table, cid).FirstOrDefault(r => I(r, "id") == id);
        }

        public static DataRow Add(string table, params object[] pairs)
        {
            var t = Db.Tables[table];
            var row = t.NewRow();
            if (t.Columns.Contains("id"))
                row["id"] = Rows(table).Select(r => I(r, "id")).DefaultIfEmpty(0).Max() + 1;
            for (int i = 0; i < pairs.Length; i += 2)
                Set(row, (string)pairs[i], pairs[i + 1]);
            t.Rows.Add(row);
            return row;
        }

        public static void Set(DataRow row, string column, object value)
        {
            row[column] = value is DateTime d ? Text(d) : value is byte[] b ? Convert.ToBase64String(b)
                : Convert.ToString(value, Inv);
        }

        public static string S(DataRow r, string c) { return r.Table.Columns.Contains(c) && !r.IsNull(c) ? r[c].ToString() : ""; }
        public static int I(DataRow r, string c) { int v; return int.TryParse(S(r, c), out v) ? v : -1; }
        public static double D(DataRow r, string c) { double v; return double.TryParse(S(r, c), NumberStyles.Float, Inv, out v) ? v : 0; }
        public static bool B(DataRow r, string c) { return S(r, c) == "true" || S(r, c) == "True" || S(r, c) == "1"; }
        public static DateTime T(DataRow r, string c) { return S(r, c) == "" ? DateTime.MinValue : DateTime.Parse(S(r, c), Inv); }
        public static byte[] Bytes(DataRow r, string c) { return S(r, c) == "" ? null : Convert.FromBase64String(S(r, c)); }
        public static string Text(DateTime d) { return d.ToString("yyyy-MM-ddTHH:mm:ss", Inv); }
        public static string Text(double d) { return d.ToString("0.000000", Inv); }
        public static string Name(DataRow user) { return user == null ? "" : (S(user, "yname") + " " + S(user, "ysname")).Trim(); }

        public static DataRow Login(string name, string password)
        {
            return Rows("user").FirstOrDefault(u => string.Equals(S(u, "name"), (name ?? "").Trim(), StringComparison.OrdinalIgnoreCase)
                && S(u, "pass") == password);
        }

        // Great-circle distance in km (haversine).
        public static double Km(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLng / 2), 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public static bool HasPosition(DataRow r) { return S(r, "lat") != "" && S(r, "lng") != ""; }

        // A result table as the client reads it: DataSet XML with one table of text columns.
        public static string Table(string columns, IEnumerable<object[]> rows)
        {
            using (var ds = new DataSet())
            {
                var t = ds.Tables.Add("Table");
                foreach (var c in columns.Split(','))
                    t.Columns.Add(c);
                foreach (var values in rows)
                    t.Rows.Add(values.Select(v => v is DateTime d ? Text(d) : v is double x ? Text(x) : Convert.ToString(v, Inv)).ToArray());
                return ds.GetXml();
            }
        }

        // BinaryFormatter, then gzip: the client's DeCompression.ToObject undoes it.
        public static byte[] Pack(object o)
        {
            if (o == null)
                return new byte[0];
            using (var raw = new MemoryStream())
            using (var packed = new MemoryStream())
            {
                new BinaryFormatter().Serialize(raw, o);
                using (var gz = new GZipStream(packed, CompressionMode.Compress))
                    gz.Write(raw.ToArray(), 0, (int)raw.Length);
                return packed.ToArray();
            }
        }
    }
}

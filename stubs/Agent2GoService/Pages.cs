// Stand-in for the site's pages the app opens next to the web service (/agent2gors/reqimg.aspx images,
// /agent/togomerchinfo.aspx, /agent/mobile_wall.aspx, /agent/mobile_chart_visit.aspx and the report
// router /agent/mobiles/wallreportrouter.aspx): plain pages and PNGs built from Data.
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using static Agent2GoService.Data;

namespace Agent2GoService
{
    public class Pages : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            var q = context.Request.QueryString;
            var page = Path.GetFileNameWithoutExtension(context.Request.Path).ToLowerInvariant();
            var response = context.Response;
            lock (Db)
            {
                if (page == "reqimg")
                {
                    var png = Image(ToInt(q["cid"]), q);
                    if (png == null) { response.StatusCode = 404; return; }
                    response.ContentType = "image/png";
                    response.BinaryWrite(png);
                    return;
                }
                var user = Login(q["unm"], q["psw"]);
                var html = new StringBuilder();
                if (user == null)
                {
                    response.StatusCode = 403;
                    html.Append("<h3>Kullanıcı adı veya şifre hatalı.</h3>");
                }
                else if (page == "togomerchinfo")
                    Info(html, user, q);
                else if (page == "wallreportrouter")
                    Report(html, user, q);
                else if (page == "mobile_wall")
                    Wall(html, user);
                else if (page == "mobile_chart_visit")
                    Table(html, "Bugünkü Ziyaretler", new[] { "Personel", "Rut", "Ziyaret", "" }, Staff(I(user, "cid"))
                        .Select(u => new[] { Name(u), Route(u).Count().ToString(), Route(u).Count(p => Service.VisitedToday(I(p, "id"), I(u, "id"))).ToString(),
                            "<div style='background:#66BB6A;height:12px;width:" + 20 * Route(u).Count(p => Service.VisitedToday(I(p, "id"), I(u, "id"))) + "px'></div>" }), false);
                else
                {
                    response.StatusCode = 404;
                    html.Append("<h3>Sayfa bulunamadı.</h3>");
                }
                response.ContentType = "text/html";
                response.Write("<!DOCTYPE html><html><head><meta charset='utf-8'><meta name='viewport' content='width=device-width'></head><body style='font-family:sans-serif'>"
                    + html + "</body></html>");
            }
        }

        // POI (typ=0, poi=id) or staff (typ=1, mrc=id) identity page.
        static void Info(StringBuilder html, DataRow user, System.Collections.Specialized.NameValueCollection q)
        {
            int cid = I(user, "cid");
            if (q["typ"] == "1")
            {
                var u = Find("user", cid, ToInt(q["mrc"]));
                if (u == null) { html.Append("<h3>Personel bulunamadı.</h3>"); return; }
                Table(html, Name(u), new[] { "", "" }, new[]
                {
                    new[] { "Görev", S(u, "grp") + " / " + S(u, "grp2") }, new[] { "Telefon", S(u, "phn") }, new[] { "E-posta", S(u, "eml") },
                    new[] { "Son konum", S(u, "upd").Replace('T', ' ') }, new[] { "Rut", string.Join(", ", Route(u).Select(p => S(p, "dsc"))) }
                });
            }
            else
            {
                var p = Find("poi", cid, ToInt(q["poi"]));
                if (p == null) { html.Append("<h3>Nokta bulunamadı.</h3>"); return; }
                Table(html, S(p, "dsc"), new[] { "", "" }, new[]
                {
                    new[] { "Adres", S(p, "adr") }, new[] { "Grup", S(p, "grp") + " / " + S(p, "grp2") },
                    new[] { "Yetkililer", string.Join(", ", Rows("callperson").Where(c => I(c, "poiid") == I(p, "id")).Select(c => S(c, "dsc") + " " + S(c, "phn"))) },
                    new[] { "Rut personeli", string.Join(", ", Service.RouteMerchs(cid, I(p, "id")).Select(Name)) },
                    new[] { "Bugün ziyaret", Service.VisitedToday(I(p, "id")) ? "Evet" : "Hayır" }
                });
            }
        }

        // A report of the data file (id=report id), narrowed to a POI (poiid) or a staff member (userid).
        static void Report(StringBuilder html, DataRow user, System.Collections.Specialized.NameValueCollection q)
        {
            int cid = I(user, "cid"), poiId = ToInt(q["poiid"]), staffId = ToInt(q["userid"]);
            var r = Find("report", cid, ToInt(q["id"]));
            if (r == null) { html.Append("<h3>Rapor bulunamadı.</h3>"); return; }
            var title = S(r, "dsc") + (poiId > 0 ? " - " + S(Find("poi", cid, poiId) ?? r, "dsc") : staffId > 0 ? " - " + Name(Find("user", cid, staffId)) : "");
            switch (S(r, "kind"))
            {
                case "staff":
                    Table(html, title, new[] { "Personel", "Grup", "Son konum" }, Staff(cid).Select(u => new[] { Name(u), S(u, "grp2"), S(u, "upd").Replace('T', ' ') }));
                    break;
                case "visits":
                    Table(html, title, new[] { "Zaman", "Personel", "Nokta" }, Rows("visit")
                        .Where(v => (poiId <= 0 || I(v, "poiid") == poiId) && (staffId <= 0 || I(v, "userid") == staffId) && Find("user", cid, I(v, "userid")) != null)
                        .OrderByDescending(v => T(v, "cdt")).Select(v => new[] { S(v, "cdt").Replace('T', ' '), Name(Find("user", cid, I(v, "userid"))), S(Find("poi", cid, I(v, "poiid")) ?? v, "dsc") }));
                    break;
                case "duties":
                    Table(html, title, new[] { "Görev", "Personel", "Bitiş", "Durum" }, Rows("duty", cid)
                        .Where(d => (poiId <= 0 || I(d, "recid2") == poiId) && (staffId <= 0 || I(d, "recid") == staffId))
                        .Select(d => new[] { S(d, "dsc"), Name(Find("user", cid, I(d, "recid"))), S(d, "edt").Substring(0, 10), new[] { "Bekliyor", "Tamamlandı", "Reddedildi" }[Math.Min(2, Math.Max(0, I(d, "sts")))] }));
                    break;
                case "route":
                    var staff = Find("user", cid, staffId);
                    var route = staff == null ? new DataRow[0] : Route(staff).ToArray();
                    Table(html, title + " (" + route.Count(p => Service.VisitedToday(I(p, "id"), staffId)) + "/" + route.Length + ")", new[] { "Nokta", "Bugün" },
                        route.Select(p => new[] { S(p, "dsc"), Service.VisitedToday(I(p, "id"), staffId) ? "Ziyaret edildi" : "Bekliyor" }));
                    break;
            }
        }

        // The company wall, newest first; opening it marks the comments seen for the counts.
        static void Wall(StringBuilder html, DataRow user)
        {
            int cid = I(user, "cid");
            var wall = Rows("wall", cid).OrderByDescending(w => T(w, "cdt")).ToList();
            html.Append("<h3>Duvar</h3>");
            foreach (var w in wall)
            {
                html.AppendFormat("<div style='border-bottom:1px solid #ccc;padding:6px'><img src='/agent2gors/reqimg.aspx?avt={0}&cid={1}' width='32'> <b>{2}</b> <small>{3}</small><p>{4}</p>",
                    I(w, "uid"), cid, Enc(Name(Find("user", cid, I(w, "uid")))), S(w, "cdt").Replace('T', ' '), Enc(S(w, "txt")));
                if (S(w, "img") != "")
                    html.AppendFormat("<img src='/agent2gors/reqimg.aspx?wall={0}&cid={1}' style='max-width:100%'>", I(w, "id"), cid);
                html.Append("</div>");
            }
            Set(user, "wallseen", wall.Select(w => I(w, "id")).DefaultIfEmpty(0).Max());
        }

        static void Table(StringBuilder html, string title, string[] head, System.Collections.Generic.IEnumerable<string[]> rows, bool encode = true)
        {
            html.Append("<h3>" + Enc(title) + "</h3><table border='1' cellpadding='4' style='border-collapse:collapse'><tr>");
            foreach (var h in head)
                html.Append("<th>" + Enc(h) + "</th>");
            html.Append("</tr>");
            foreach (var row in rows)
                html.Append("<tr>" + string.Concat(row.Select((c, i) => "<td>" + (encode || i < row.Length - 1 ? Enc(c) : c) + "</td>")) + "</tr>");
            html.Append("</table>");
        }

        static System.Collections.Generic.IEnumerable<DataRow> Staff(int cid) { return Rows("user", cid); }
        static System.Collections.Generic.IEnumerable<DataRow> Route(DataRow u) { return Service.RoutePois(I(u, "cid"), I(u, "id")); }
        static string Enc(string s) { return HttpUtility.HtmlEncode(s); }
        static int ToInt(string s) { int v; return int.TryParse(s, out v) ? v : -1; }

        static byte[] Image(int cid, System.Collections.Specialized.NameValueCollection q)
        {
            if (q["avt"] != null)
                return Find("user", cid, ToInt(q["avt"])) == null ? null : Avatar(cid, ToInt(q["avt"]), 128, 0);
            if (q["wall"] != null)
                return Find("wall", cid, ToInt(q["wall"])) is DataRow w ? Bytes(w, "img") : null;
            var poi = Find("poi", cid, ToInt(q["poi"]));
            return poi == null ? null : Draw(Initials(S(poi, "dsc")), I(poi, "id"), null, 128, 16);
        }

        // The user's own picture if one was set, else their initials; size in px, corners rounded by radius.
        public static byte[] Avatar(int cid, int userId, int size, int radius)
        {
            var u = Find("user", cid, userId);
            return Draw(Initials(Name(u)), userId, Bytes(u, "avatar"), size <= 0 ? 128 : Math.Min(size, 512), radius);
        }

        static string Initials(string name)
        {
            return string.Concat(name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Take(2).Select(w => char.ToUpper(w[0])));
        }

        static byte[] Draw(string text, int seed, byte[] picture, int size, int radius)
        {
            var colors = new[] { "#4FC3F7", "#66BB6A", "#FBC02D", "#448AFF", "#9575CD", "#FF5722" };
            using (var bmp = new Bitmap(size, size))
            using (var g = Graphics.FromImage(bmp))
            using (var clip = new GraphicsPath())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                int d = Math.Min(radius * 2, size);
                if (d > 0)
                {
                    clip.AddArc(0, 0, d, d, 180, 90); clip.AddArc(size - d, 0, d, d, 270, 90);
                    clip.AddArc(size - d, size - d, d, d, 0, 90); clip.AddArc(0, size - d, d, d, 90, 90);
                    clip.CloseFigure();
                    g.SetClip(clip);
                }
                Image source = null;
                try { if (picture != null) source = System.Drawing.Image.FromStream(new MemoryStream(picture)); } catch (ArgumentException) { }
                if (source != null)
                    using (source) g.DrawImage(source, 0, 0, size, size);
                else
                {
                    g.Clear(ColorTranslator.FromHtml(colors[Math.Abs(seed) % colors.Length]));
                    using (var font = new Font(FontFamily.GenericSansSerif, size / 3f, FontStyle.Bold, GraphicsUnit.Pixel))
                        g.DrawString(text, font, Brushes.White, new RectangleF(0, 0, size, size),
                            new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                }
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}

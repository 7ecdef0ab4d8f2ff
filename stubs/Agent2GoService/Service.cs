// Stand-in for the company's Agent2GoService web service (service.asmx): every web method the app's
// client proxy calls, working on the tables of Data. Table results are DataSet XML packed by
// Data.Pack; a refused login or a missing record answers null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services;
using static Agent2GoService.Data;

namespace Agent2GoService
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class Service : WebService
    {
        const string MarkerColumns = "ID,DSC,LAT,LNG,ICO,G1,G2,FLTNM1,FLTNM2,FLTNM3,FLT1,FLT2,FLT3,MRT,TRU,TVS,SFID,SFNM";
        const string DutyColumns = "ID,DSC,WHM,EDT,CRT,STS,ANS";

        [WebMethod]
        public string CheckServiceAvailable() { return "OK"; }

        [WebMethod]
        public USER GetUser(string pUserName, string pPassword)
        {
            lock (Db) return ToUser(Login(pUserName, pPassword));
        }

        [WebMethod]
        public USER GetUserInfo(int pCId, int pUserId)
        {
            lock (Db) return ToUser(Find("user", pCId, pUserId));
        }

        [WebMethod]
        public bool SetUserInfo(int pCId, int pUserId, string pFirstName, string pLastName)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null || string.IsNullOrWhiteSpace(pFirstName))
                    return false;
                Set(u, "yname", pFirstName.Trim());
                Set(u, "ysname", (pLastName ?? "").Trim());
                return true;
            }
        }

        // The device a user first logs in from is registered; another device is refused.
        [WebMethod]
        public bool CheckDeviceRegister(int pCId, int pUserId, string pDeviceId)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null)
                    return false;
                if (S(u, "device") == "")
                    Set(u, "device", pDeviceId);
                return S(u, "device") == pDeviceId;
            }
        }

        [WebMethod]
        public byte[] GetUserAvatar(int pCId, int pUserId, int pSize, int pRadius)
        {
            lock (Db) return Find("user", pCId, pUserId) == null ? new byte[0] : Pack(Pages.Avatar(pCId, pUserId, pSize, pRadius));
        }

        [WebMethod]
        public bool SetUserAvatar(int pCId, int pUserId, byte[] pData)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null || pData == null || pData.Length == 0)
                    return false;
                Set(u, "avatar", pData);
                return true;
            }
        }

        // The user's own tags from the data, plus the company and user tags pushes are addressed to.
        [WebMethod]
        public string[] GetUserTags(int pCId, int pUserId)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null)
                    return null;
                return new[] { "cid_" + pCId, "uid_" + pUserId }
                    .Concat(S(u, "tags").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim())).ToArray();
            }
        }

        [WebMethod]
        public byte[] GetMapMarkers(int pCId, int pUserId, double pLat, double pLong, int pDistance)
        {
            lock (Db)
            {
                var near = Rows("poi", pCId).Select(p => Marker(p, false))
                    .Concat(Rows("user", pCId).Where(u => I(u, "id") != pUserId && HasPosition(u)).Select(u => Marker(u, true)))
                    .Where(m => Km(pLat, pLong, (double)m[2], (double)m[3]) <= pDistance);
                return Pack(Table(MarkerColumns, near));
            }
        }

        [WebMethod]
        public byte[] GetMarkerDataById(int pCId, int pMarkerId, int pTyp)
        {
            lock (Db)
            {
                var r = Find(pTyp == 1 ? "user" : "poi", pCId, pMarkerId);
                return Pack(Table(MarkerColumns, r == null ? new object[0][] : new[] { Marker(r, pTyp == 1) }));
            }
        }

        // The day's positions (ID -1) and the POIs visited that day, in time order.
        [WebMethod]
        public byte[] GetUserCoordsEx(int pCId, int pUserId, DateTime pDate)
        {
            lock (Db)
            {
                if (Find("user", pCId, pUserId) == null)
                    return Pack(Table("ID,DSC,LAT,LNG,ICO,UPD", new object[0][]));
                var points = Rows("coord").Where(c => I(c, "userid") == pUserId && T(c, "upd").Date == pDate.Date)
                    .Select(c => new object[] { -1, "", D(c, "lat"), D(c, "lng"), "", T(c, "upd") });
                var visits = Rows("visit").Where(v => I(v, "userid") == pUserId && T(v, "cdt").Date == pDate.Date)
                    .Select(v => new { v, p = Find("poi", pCId, I(v, "poiid")) }).Where(x => x.p != null)
                    .Select(x => new object[] { I(x.p, "id"), S(x.p, "dsc"), D(x.p, "lat"), D(x.p, "lng"), "bgr", T(x.v, "cdt") });
                return Pack(Table("ID,DSC,LAT,LNG,ICO,UPD", points.Concat(visits).OrderBy(r => (DateTime)r[5])));
            }
        }

        // Keeps the position; a route POI within 100 m not yet visited today gets its visit.
        [WebMethod]
        public void SendGPSPosition(int pCId, int pUserId, double pLat, double pLong)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null)
                    return;
                var now = DateTime.Now;
                Set(u, "lat", pLat); Set(u, "lng", pLong); Set(u, "upd", now);
                Add("coord", "userid", pUserId, "lat", pLat, "lng", pLong, "upd", now);
                foreach (var p in RoutePois(pCId, pUserId).ToList())
                    if (Km(pLat, pLong, D(p, "lat"), D(p, "lng")) <= 0.1 && !VisitedToday(I(p, "id"), pUserId))
                        Add("visit", "userid", pUserId, "poiid", I(p, "id"), "cdt", now);
            }
        }

        // Type 1 looks for staff only (a chat partner); otherwise POIs and staff. Distance in km, -1 without a position.
        [WebMethod]
        public byte[] GetSearchResult(int pCId, int pUserId, string pSearchStr, int pType, double pLat, double pLong)
        {
            lock (Db)
            {
                Func<DataRow, bool> match = r => string.IsNullOrWhiteSpace(pSearchStr)
                    || Label(r).IndexOf(pSearchStr.Trim(), StringComparison.CurrentCultureIgnoreCase) >= 0;
                var users = Rows("user", pCId).Where(u => I(u, "id") != pUserId && match(u)).Select(u => new object[] { I(u, "id"), Name(u), 1, Distance(u, pLat, pLong) });
                var pois = pType == 1 ? new object[0][] : Rows("poi", pCId).Where(match).Select(p => new object[] { I(p, "id"), S(p, "dsc"), 0, Distance(p, pLat, pLong) });
                return Pack(Table("ID,DSC,TYP,DST", users.Concat(pois).OrderBy(r => (int)r[3] == -1 ? int.MaxValue : (int)r[3])));
            }
        }

        [WebMethod]
        public byte[] GetPoiCallPerson(int pCId, int pPoiId)
        {
            lock (Db)
            {
                var poi = Find("poi", pCId, pPoiId);
                return Pack(Table("DSC,PHN", Rows("callperson").Where(c => poi != null && I(c, "poiid") == pPoiId)
                    .Select(c => new object[] { S(c, "dsc"), S(c, "phn") })));
            }
        }

        [WebMethod]
        public byte[] GetPoiRouteMerchs(int pCId, int pPoiId)
        {
            lock (Db) return Pack(Table("userid,merchad", RouteMerchs(pCId, pPoiId).Select(u => new object[] { I(u, "id"), Name(u) })));
        }

        [WebMethod]
        public byte[] GetMerchRouteCustomers(int pCId, int pUserId)
        {
            lock (Db) return Pack(Table("poiid,poiad", RoutePois(pCId, pUserId).Select(p => new object[] { I(p, "id"), S(p, "dsc") })));
        }

        // One row per conversation partner: the last message, newest first.
        [WebMethod]
        public byte[] GetUserChatHistorySum(int pCId, int pUserId)
        {
            lock (Db)
            {
                var last = Rows("chat", pCId).Where(c => I(c, "frm") == pUserId || I(c, "whom") == pUserId)
                    .GroupBy(c => I(c, "frm") == pUserId ? I(c, "whom") : I(c, "frm"))
                    .Select(g => new { wh = g.Key, c = g.OrderBy(c => T(c, "cdt")).Last() }).OrderByDescending(x => T(x.c, "cdt"));
                return Pack(Table("WH,Description,MSG,CDT", last.Select(x => new object[] { x.wh, Name(Find("user", pCId, x.wh)), S(x.c, "msg"), T(x.c, "cdt") })));
            }
        }

        // The conversation in time order (TYP 0 received, 1 sent); received messages become read.
        [WebMethod]
        public byte[] GetChatUsersHistory(int pCId, int pUserId, int pChatUserId)
        {
            lock (Db)
            {
                var msgs = Rows("chat", pCId).Where(c => (I(c, "frm") == pUserId && I(c, "whom") == pChatUserId)
                    || (I(c, "frm") == pChatUserId && I(c, "whom") == pUserId)).OrderBy(c => T(c, "cdt")).ToList();
                foreach (var c in msgs.Where(c => I(c, "whom") == pUserId)) { Set(c, "rd", 1); Set(c, "ntf", 1); }
                return Pack(Table("MSG,TYP,CDT", msgs.Select(c => new object[] { S(c, "msg"), I(c, "frm") == pUserId ? 1 : 0, T(c, "cdt") })));
            }
        }

        [WebMethod]
        public bool SendMessage(int pCId, int pUserId, int pWhomId, string pMsg)
        {
            lock (Db)
            {
                if (Find("user", pCId, pUserId) == null || Find("user", pCId, pWhomId) == null || string.IsNullOrWhiteSpace(pMsg))
                    return false;
                Add("chat", "cid", pCId, "frm", pUserId, "whom", pWhomId, "msg", pMsg, "cdt", DateTime.Now, "rd", 0, "ntf", 0);
                return true;
            }
        }

        // The oldest received message not yet announced, marked announced.
        [WebMethod]
        public CHATINFO CheckChatActiveNotifications(int pCId, int pUserId)
        {
            lock (Db)
            {
                var c = Rows("chat", pCId).Where(x => I(x, "whom") == pUserId && I(x, "ntf") != 1).OrderBy(x => T(x, "cdt")).FirstOrDefault();
                if (c == null)
                    return null;
                Set(c, "ntf", 1);
                return new CHATINFO { WhomId = I(c, "frm"), WhomName = Name(Find("user", pCId, I(c, "frm"))), Msg = S(c, "msg"), WDate = T(c, "cdt") };
            }
        }

        [WebMethod]
        public bool ShareWallComment(int pCId, int pUserId, string pComment, byte[] pImage)
        {
            lock (Db)
            {
                if (Find("user", pCId, pUserId) == null || (string.IsNullOrWhiteSpace(pComment) && (pImage == null || pImage.Length == 0)))
                    return false;
                Add("wall", "cid", pCId, "uid", pUserId, "txt", pComment ?? "", "cdt", DateTime.Now, "img", pImage ?? new byte[0]);
                return true;
            }
        }

        // Duties the user gave, was given, or that are public; WHM names the other side.
        [WebMethod]
        public byte[] GetUserDuties(int pCId, int pUserId)
        {
            lock (Db)
            {
                var mine = Rows("duty", pCId).Where(d => I(d, "uid") == pUserId || I(d, "recid") == pUserId || B(d, "pub"))
                    .OrderByDescending(d => T(d, "crt"));
                return Pack(Table(DutyColumns, mine.Select(d => DutyRow(d, pCId, pUserId))));
            }
        }

        // Duties of a staff member (pType 1) or a POI (pType 0), with the duty-POI links the client filters by.
        [WebMethod]
        public byte[] GetPSDuties(int pCId, int pRecId, int pType)
        {
            lock (Db)
            {
                var list = Rows("duty", pCId).Where(d => I(d, pType == 1 ? "recid" : "recid2") == pRecId).OrderByDescending(d => T(d, "crt")).ToList();
                return Pack(new ArrayList
                {
                    new[] { "DUTY", Table(DutyColumns, list.Select(d => DutyRow(d, pCId, -1))) },
                    new[] { "DUTYPOI", Table("dutyid,poiid", list.Where(d => I(d, "recid2") != -1).Select(d => new object[] { I(d, "id"), I(d, "recid2") })) }
                });
            }
        }

        // A new duty (pExId -1) or a change to one the user gave; answers the duty's id, -1 when refused.
        [WebMethod]
        public int AddEditDuty(int pCId, int pUserId, int pExId, DUTYDATA pData)
        {
            lock (Db)
            {
                var d = pExId > 0 ? Find("duty", pCId, pExId) : null;
                if (Find("user", pCId, pUserId) == null || pData == null || string.IsNullOrWhiteSpace(pData.Description)
                    || (pExId > 0 && (d == null || I(d, "uid") != pUserId)))
                    return -1;
                if (d == null)
                    d = Add("duty", "cid", pCId, "uid", pUserId, "crt", DateTime.Now, "sts", 0, "ans", "", "rnote", "", "rdt", "");
                Set(d, "recid", pData.RecId); Set(d, "recid2", pData.RecId2); Set(d, "dsc", pData.Description); Set(d, "msg", pData.MsgNote ?? "");
                Set(d, "sdt", pData.StartDate); Set(d, "edt", pData.EndDate); Set(d, "pub", pData.IsPublic ? "true" : "false");
                Set(d, "photo", pData.IsPhoto ? "true" : "false"); Set(d, "merch", pData.IsMerch ? "true" : "false");
                Set(d, "mand", pData.IsMandatory ? "true" : "false"); Set(d, "img", pData.PhotoData ?? new byte[0]);
                return I(d, "id");
            }
        }

        [WebMethod]
        public DUTYDATA GetDuty(int pCId, int pUserId, int pExId)
        {
            lock (Db)
            {
                var d = Find("duty", pCId, pExId);
                if (d == null)
                    return null;
                return new DUTYDATA
                {
                    Description = S(d, "dsc"), MsgNote = S(d, "msg"), StartDate = T(d, "sdt"), EndDate = T(d, "edt"),
                    IsPublic = B(d, "pub"), IsPhoto = B(d, "photo"), IsMerch = B(d, "merch"), IsMandatory = B(d, "mand"),
                    RecId = I(d, "recid"), RecId2 = I(d, "recid2"), PhotoData = Bytes(d, "img"), RPhotoData = Bytes(d, "rimg"),
                    RUserName = Name(Find("user", pCId, I(d, "recid"))), ReplyDate = T(d, "rdt"), AnswerStr = S(d, "ans"), ReplyNote = S(d, "rnote")
                };
            }
        }

        // Unread messages, wall comments by others since the user last opened the wall, pending duties given to the user.
        [WebMethod]
        public NOTIFCOUNT GetNotificationCounts(int pCId, int pUserId)
        {
            lock (Db)
            {
                var u = Find("user", pCId, pUserId);
                if (u == null)
                    return null;
                return new NOTIFCOUNT
                {
                    M = Rows("chat", pCId).Count(c => I(c, "whom") == pUserId && I(c, "rd") != 1),
                    W = Rows("wall", pCId).Count(w => I(w, "uid") != pUserId && I(w, "id") > I(u, "wallseen")),
                    D = Rows("duty", pCId).Count(d => I(d, "recid") == pUserId && I(d, "sts") == 0)
                };
            }
        }

        [WebMethod]
        public string[] GetMainReports(int pCId, int pUserId) { return Reports(pCId, pUserId, "main"); }

        [WebMethod]
        public string[] GetPoiReports(int pCId, int pUserId, int pPoiId) { return Reports(pCId, pUserId, "poi"); }

        [WebMethod]
        public string[] GetStaffReports(int pCId, int pUserId, int pStaffId) { return Reports(pCId, pUserId, "staff"); }

        // "id;title" of the reports in a scope; the app opens each through wallreportrouter.aspx.
        static string[] Reports(int cid, int userId, string scope)
        {
            lock (Db)
            {
                if (Find("user", cid, userId) == null)
                    return null;
                return Rows("report", cid).Where(r => S(r, "scope") == scope).Select(r => I(r, "id") + ";" + S(r, "dsc")).ToArray();
            }
        }

        static USER ToUser(DataRow u)
        {
            if (u == null)
                return null;
            return new USER { ID = I(u, "id"), CID = I(u, "cid"), FNAME = Name(u), YNAME = S(u, "yname"), YSNAME = S(u, "ysname"), EML = S(u, "eml"), PHN = S(u, "phn") };
        }

        static string Label(DataRow r) { return r.Table.TableName == "user" ? Name(r) : S(r, "dsc"); }

        static int Distance(DataRow r, double lat, double lng)
        {
            return HasPosition(r) && (lat != 0 || lng != 0) ? (int)Math.Round(Km(lat, lng, D(r, "lat"), D(r, "lng"))) : -1;
        }

        public static IEnumerable<DataRow> RoutePois(int cid, int userId)
        {
            return Rows("route").Where(r => I(r, "userid") == userId).Select(r => Find("poi", cid, I(r, "poiid"))).Where(p => p != null);
        }

        public static IEnumerable<DataRow> RouteMerchs(int cid, int poiId)
        {
            return Rows("route").Where(r => I(r, "poiid") == poiId).Select(r => Find("user", cid, I(r, "userid"))).Where(u => u != null);
        }

        public static bool VisitedToday(int poiId, int userId = -1)
        {
            return Rows("visit").Any(v => I(v, "poiid") == poiId && (userId == -1 || I(v, "userid") == userId) && T(v, "cdt").Date == DateTime.Today);
        }

        // A map marker: staff (MRT 1) coloured by how fresh their position is; POIs (MRT 0) red with a
        // pending duty, green when visited today, yellow when on a route, blue otherwise.
        static object[] Marker(DataRow r, bool user)
        {
            int cid = I(r, "cid"), id = I(r, "id");
            var names = S(Rows("company").First(c => I(c, "cid") == cid), user ? "uflt" : "pflt").Split('|').Concat(new[] { "", "", "" }).ToArray();
            string ico;
            int tru, tvs, sfid = -1;
            string sfnm = "";
            if (user)
            {
                var age = DateTime.Now - T(r, "upd");
                ico = age.TotalMinutes <= 30 ? "G" : age.TotalDays < 1 ? "Z" : "R";
                var pois = RoutePois(cid, id).ToList();
                tru = pois.Count;
                tvs = pois.Count(p => VisitedToday(I(p, "id"), id));
            }
            else
            {
                var merchs = RouteMerchs(cid, id).ToList();
                tru = merchs.Count;
                tvs = Rows("visit").Count(v => I(v, "poiid") == id && T(v, "cdt").Date == DateTime.Today);
                ico = Rows("duty", cid).Any(d => I(d, "recid2") == id && I(d, "sts") == 0) ? "brd" : tvs > 0 ? "bgr" : tru > 0 ? "bgy" : "bbl";
                if (merchs.Count > 0) { sfid = I(merchs[0], "id"); sfnm = Name(merchs[0]); }
            }
            return new object[] { id, Label(r), D(r, "lat"), D(r, "lng"), ico, S(r, "grp"), S(r, "grp2"), names[0], names[1], names[2],
                S(r, "flt1"), S(r, "flt2"), S(r, "flt3"), user ? 1 : 0, tru, tvs, sfid, sfnm };
        }

        static object[] DutyRow(DataRow d, int cid, int userId)
        {
            var other = I(d, "uid") == userId ? Find("user", cid, I(d, "recid")) : Find("user", cid, I(d, "uid"));
            var whom = other != null ? Name(other) : S(Find("poi", cid, I(d, "recid2")) ?? d, "dsc");
            return new object[] { I(d, "id"), S(d, "dsc"), whom, T(d, "edt"), T(d, "crt"), I(d, "sts"), S(d, "ans") };
        }
    }

    public class USER
    {
        public int ID;
        public int CID;
        public string FNAME;
        public string YNAME;
        public string YSNAME;
        public string EML;
        public string PHN;
    }

    public class DUTYDATA
    {
        public string Description;
        public string MsgNote;
        public DateTime StartDate;
        public DateTime EndDate;
        public bool IsPublic;
        public bool IsPhoto;
        public bool IsMerch;
        public bool IsMandatory;
        public int RecId;
        public int RecId2;
        public byte[] PhotoData;
        public byte[] RPhotoData;
        public string RUserName;
        public DateTime ReplyDate;
        public string AnswerStr;
        public string ReplyNote;
    }

    public class CHATINFO
    {
        public int WhomId;
        public string WhomName;
        public string Msg;
        public DateTime WDate;
    }

    public class NOTIFCOUNT
    {
        public int M;
        public int W;
        public int D;
    }
}

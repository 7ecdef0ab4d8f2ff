/*
 * Defines the contract for every server call the app makes and a ServiceManager that fronts it.
 * ISoapService lists the operations: connection setup, login and user data, map markers and
 * tracks, search, chat, wall posts, duties, notification counts and reports. ServiceManager takes
 * one implementation in its constructor and passes each call straight through with the same
 * arguments and result, adding no caching, checks or conversion. All members are synchronous, so
 * each call blocks its caller until the implementation returns.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using TK.CustomMap;
using Xamarin.Forms.Maps;





namespace Agent2GO.Data
{
    /// <summary>
    /// Every method returns a plain value rather than a Task, so a caller gets its result only once
    /// the implementation returns it, on the caller's own thread.
    /// </summary>
    public interface ISoapService
    {
        /// <summary>
        /// server and isUrlSetComplete are writable here, but ServiceManager exposes
        /// isUrlSetComplete read-only and does not expose server at all, so setting them needs the
        /// ISoapService reference itself.
        /// </summary>
        string server { get; set; }
        void RegisterDeviceForAzure();
        bool isUrlSetComplete { get; set; }
        void SetUrl(string pServer);
        bool IsServiceAvailable();
        bool CheckDeviceRegister(int pCId, int pUserId);
        void OpenNavigationApp(double pLat, double pLong, string pDescription);
        User GetUser(string pUserName, string pPassword);
        User GetUserInfo(int pCId, int pUserId);
        byte[] GetUserAvatar(int pCId, int pUserId, int pSize, int pRadius);
        List<MarkerData> GetMapMarkers(int pCId, int pUserId, double pLat, double pLong, int pDistance);
        List<MarkerCoords> GetUserCoords(int pCId, int pUserId, DateTime pDate);
        List<User> GetPoiCallPerson(int pCId, int pPoiId);
        List<MapPin> GetSearchResult(int pCId, int pUserId, string pSearchStr, int pType, double pLat, double pLong);
        List<ChatConvUser> GetChatUsersHistorySum(int pCId, int pUserId);
        List<MsgConv> GetChatUsersHistory(int pCId, int pUserId, int pChatUserId);
        void SendGPSPosition(int pCId, int pUserId, double pLat, double pLong);
        void SendMessage(int pCId, int pUserId, string pMsg, int pWhomId);
        MsgConv CheckChatActiveNotifications(int pCId, int pUserId);
        void ShareWallComment(int pCId, int pUserId, string pComment, byte[] pImage);

        List<Card> GetUserDuties(int pCId, int pUserId);
        List<Card> GetPSDuties(int pCId, int pRecId, int pType);
        /// <summary>
        /// AddDuty takes fourteen positional arguments, four of them bool and several int, so
        /// swapping two of the same type still compiles; keep the order in step across callers,
        /// this signature and ServiceManager.AddDuty.
        /// </summary>
        void AddDuty(int pCId, int pUserId, int pExId, string pDescription, string pMsg, DateTime pStartDate, DateTime pEndDate,
            bool pIsPublic, bool pIsPhoto, bool pIsMerch, bool pIsMandatory, int pRecId, int pRecId2, byte[] pPhotoData);
        DutyData GetDuty(int pCId, int pUserId, int pExId);

        string[] GetAzureTags();
        NOTIFCOUNT GetNotificationCounts(int pCId, int pUserId);

        void SetUserAvatar(int pCId, int pUserId, byte[] pData);
        void SetUserInfo(int pCId, int pUserId, string pFirstName, string pLastName);

        string[] GetMainReports(int pCId, int pUserId);
        string[] GetPoiReports(int pCId, int pUserId, int pPoiId);
        string[] GetStaffReports(int pCId, int pUserId, int pStaffId);

        List<Poi> GetMerchRouteCustomers(int pCId, int pUserId);
        List<User> GetPoiRouteMerchs(int pCId, int pPoiId);
        List<MarkerData> GetMarkerDataById(int pCId, int pMarkerId, int pTyp);
    }

    /// <summary>
    /// A thin wrapper around one ISoapService in which each member calls the same-named member with
    /// its arguments unchanged, so behaviour on null, empty or failing input is whatever the
    /// implementation does.
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// Public and writable, so it can be replaced after construction; every forwarded call
        /// reads its current value.
        /// </summary>
        public ISoapService soapService;
        public object _context;

        /// <summary>
        /// Neither argument is checked, so a null service is accepted here and fails with a
        /// NullReferenceException only at the first forwarded call.
        /// </summary>
        public ServiceManager(ISoapService service, object context)
        {
            _context = context;
            soapService = service;
        }

        #region - ISoapService -

        public void RegisterDeviceForAzure()
        {
            soapService.RegisterDeviceForAzure();
        }

        /// <summary>
        /// A read-only view of the implementation's flag, read anew on every access rather than
        /// stored.
        /// </summary>
        public bool isUrlSetComplete
        {
            get
            {
                return soapService.isUrlSetComplete;
            }
        }

        public bool CheckDeviceRegister(int pCId, int pUserId)
        {
            return soapService.CheckDeviceRegister(pCId, pUserId);
        }

        public void OpenNavigationApp(double pLat, double pLong, string pDescription)
        {
            soapService.OpenNavigationApp(pLat, pLong, pDescription);
        }

        public void SetUrl(string pServer)
        {
            soapService.SetUrl(pServer);
        }

        public bool IsServiceAvailable()
        {
            return soapService.IsServiceAvailable();
        }

        /// <summary>
        /// Credentials reach the implementation exactly as given; this wrapper does not trim,
        /// validate or hash them.
        /// </summary>
        public User GetUser(string pUserName, string pPassword)
        {
            return soapService.GetUser(pUserName, pPassword);
        }

        public User GetUserInfo(int pCId, int pUserId)
        {
            return soapService.GetUserInfo(pCId, pUserId);
        }

        public byte[] GetUserAvatar(int pCId, int pUserId, int pSize, int pRadius)
        {
            return soapService.GetUserAvatar(pCId, pUserId, pSize, pRadius);
        }

        /// <summary>
        /// pLat, pLong and pDistance go to the implementation untouched; no unit conversion or
        /// range check is applied here.
        /// </summary>
        public List<MarkerData> GetMapMarkers(int pCId, int pUserId, double pLat, double pLong, int pDistance)
        {
            return soapService.GetMapMarkers(pCId, pUserId, pLat, pLong, pDistance);
        }

        public List<MarkerCoords> GetUserCoords(int pCId, int pUserId, DateTime pDate)
        {
            return soapService.GetUserCoords(pCId, pUserId, pDate);
        }

        public List<User> GetPoiCallPerson(int pCId, int pPoiId)
        {
            return soapService.GetPoiCallPerson(pCId, pPoiId);
        }

        public List<MapPin> GetSearchResult(int pCId, int pUserId, string pSearchStr, int pType, double pLat, double pLong)
        {
            return soapService.GetSearchResult(pCId, pUserId, pSearchStr, pType, pLat, pLong);
        }

        public List<ChatConvUser> GetChatUsersHistorySum(int pCId, int pUserId)
        {
            return soapService.GetChatUsersHistorySum(pCId, pUserId);
        }

        public List<MsgConv> GetChatUsersHistory(int pCId, int pUserId, int pChatUserId)
        {
            return soapService.GetChatUsersHistory(pCId, pUserId, pChatUserId);
        }

        public void SendMessage(int pCId, int pUserId, string pMsg, int pWhomId)
        {
            soapService.SendMessage(pCId, pUserId, pMsg, pWhomId);
        }

        public void SendGPSPosition(int pCId, int pUserId, double pLat, double pLong)
        {
            soapService.SendGPSPosition(pCId, pUserId, pLat, pLong);
        }

        /// <summary>
        /// Returns one MsgConv rather than a list, so a caller receives a single message object per
        /// call.
        /// </summary>
        public MsgConv CheckChatActiveNotifications(int pCId, int pUserId)
        {
            return soapService.CheckChatActiveNotifications(pCId, pUserId);
        }

        public void ShareWallComment(int pCId, int pUserId, string pComment, byte[] pImage)
        {
            soapService.ShareWallComment(pCId, pUserId, pComment, pImage);
        }

        public List<Card> GetUserDuties(int pCId, int pUserId)
        {
            return soapService.GetUserDuties(pCId, pUserId);
        }

        public List<Card> GetPSDuties(int pCId, int pRecId, int pType)
        {
            return soapService.GetPSDuties(pCId, pRecId, pType);
        }

        public void AddDuty(int pCId, int pUserId, int pExId, string pDescription, string pMsg, DateTime pStartDate, DateTime pEndDate,
            bool pIsPublic, bool pIsPhoto, bool pIsMerch, bool pIsMandatory, int pRecId, int pRecId2, byte[] pPhotoData)
        {
            // Forwards all fourteen arguments in the order declared by ISoapService.AddDuty;
            // pPhotoData passes as the same array reference, not a copy.
            soapService.AddDuty(pCId, pUserId, pExId, pDescription, pMsg, pStartDate, pEndDate, pIsPublic, pIsPhoto, pIsMerch, pIsMandatory, pRecId, pRecId2, pPhotoData);
        }

        public DutyData GetDuty(int pCId, int pUserId, int pExId)
        {
            return soapService.GetDuty(pCId, pUserId, pExId);
        }

        public string[] GetAzureTags()
        {
            return soapService.GetAzureTags();
        }

        /// <summary>
        /// NOTIFCOUNT carries three public int fields, so all the counts come back together in one
        /// call.
        /// </summary>
        public NOTIFCOUNT GetNotificationCounts(int pCId, int pUserId)
        {
            return soapService.GetNotificationCounts(pCId, pUserId);
        }

        public void SetUserAvatar(int pCId, int pUserId, byte[] pData)
        {
            soapService.SetUserAvatar(pCId, pUserId, pData);
        }

        public void SetUserInfo(int pCId, int pUserId, string pFirstName, string pLastName)
        {
            soapService.SetUserInfo(pCId, pUserId, pFirstName, pLastName);
        }

        /// <summary>
        /// The three report calls return the implementation's string arrays without inspecting
        /// their contents.
        /// </summary>
        public string[] GetMainReports(int pCId, int pUserId)
        {
            return soapService.GetMainReports(pCId, pUserId);
        }

        public string[] GetPoiReports(int pCId, int pUserId, int pPoiId)
        {
            return soapService.GetPoiReports(pCId, pUserId, pPoiId);
        }

        public string[] GetStaffReports(int pCId, int pUserId, int pStaffId)
        {
            return soapService.GetStaffReports(pCId, pUserId, pStaffId);
        }

        public List<Poi> GetMerchRouteCustomers(int pCId, int pUserId)
        {
            return soapService.GetMerchRouteCustomers(pCId, pUserId);
        }

        public List<User> GetPoiRouteMerchs(int pCId, int pPoiId)
        {
            return soapService.GetPoiRouteMerchs(pCId, pPoiId);
        }

        public List<MarkerData> GetMarkerDataById(int pCId, int pMarkerId, int pTyp)
        {
            return soapService.GetMarkerDataById(pCId, pMarkerId, pTyp);
        }

        #endregion
    }

    

}

// Stand-in for the Java push-hub library (the jar behind WindowsAzure.Messaging), written in C#
// under its Java names so that the JNI runtime stand-in can call it. The hub's network service
// can't be had: registrations are kept on this device, per hub, and written to the device log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace com.microsoft.windowsazure.messaging
{
    public static class ConnectionString
    {
        public static string createUsingSharedAccessKeyWithListenAccess(object endPoint, string keyValue) =>
            createUsingSharedAccessKey(endPoint, "DefaultListenSharedAccessSignature", keyValue);

        public static string createUsingSharedAccessKey(object endPoint, string keyName, string keyValue)
        {
            if (endPoint == null || string.IsNullOrEmpty(keyValue))
                throw new ArgumentException("endPoint and keyValue are required");
            return "Endpoint=" + endPoint + ";SharedAccessKeyName=" + keyName + ";SharedAccessKey=" + keyValue;
        }

        // The parts of "Endpoint=...;SharedAccessKeyName=...;SharedAccessKey=...".
        public static Dictionary<string, string> Parse(string connectionString)
        {
            var parts = (connectionString ?? "").Split(';').Where(p => p.Contains('='))
                .ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1), StringComparer.OrdinalIgnoreCase);
            if (!parts.ContainsKey("Endpoint") || !parts.ContainsKey("SharedAccessKeyName") || !parts.ContainsKey("SharedAccessKey"))
                throw new ArgumentException("Invalid connectionString");
            return parts;
        }
    }

    public class NotificationHub
    {
        // The hubs' registrations on this device, by hub path.
        public static readonly Dictionary<string, List<Registration>> Hubs = new Dictionary<string, List<Registration>>();

        string path, connectionString;

        public NotificationHub(string notificationHubPath, string connectionString, object context)
        {
            setNotificationHubPath(notificationHubPath);
            setConnectionString(connectionString);
        }

        public string getConnectionString() => connectionString;

        public void setConnectionString(string value)
        {
            ConnectionString.Parse(value);
            connectionString = value;
        }

        public string getNotificationHubPath() => path;

        public void setNotificationHubPath(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentException("notificationHubPath");
            path = value;
        }

        /// <summary>
        /// The lists are static, so every NotificationHub with the same path in this process shares
        /// one, and nothing outlives the process, unlike registrations the hub's service keeps.
        /// </summary>
        List<Registration> Registrations()
        {
            lock (Hubs)
            {
                if (!Hubs.TryGetValue(path, out var list))
                    Hubs[path] = list = new List<Registration>();
                return list;
            }
        }

        /// <summary>
        /// Every register call ends here instead of at the hub's service. A registration with the
        /// same name in this hub's list is replaced, the id is a fresh GUID on each call instead of
        /// one the service returns, and ETag stays "1".
        /// </summary>
        Registration Upsert(Registration registration)
        {
            var list = Registrations();
            lock (list)
            {
                list.RemoveAll(r => r.mName == registration.mName);
                registration.mNotificationHubPath = path;
                registration.mRegistrationId = Guid.NewGuid().ToString("N");
                registration.mUpdated = DateTime.UtcNow;
                list.Add(registration);
            }
            Console.WriteLine("I/NotificationHub: {0} registered {1} ({2}) handle {3} tags [{4}]", path, registration.mRegistrationId,
                registration.mName, registration.mPNSHandle, string.Join(",", registration.mTags.Cast<string>()));
            return registration;
        }

        static ArrayList Tags(object[] tags) => new ArrayList((tags ?? new object[0]).Where(t => t != null).Select(t => t.ToString()).ToList());

        public Registration register(string pnsHandle, object[] tags)
        {
            if (string.IsNullOrWhiteSpace(pnsHandle))
                throw new ArgumentException("pnsHandle");
            return Upsert(new GcmNativeRegistration { mPNSHandle = pnsHandle, mTags = Tags(tags) });
        }

        public Registration registerTemplate(string pnsHandle, string templateName, string template, object[] tags)
        {
            if (string.IsNullOrWhiteSpace(pnsHandle) || string.IsNullOrWhiteSpace(templateName))
                throw new ArgumentException("pnsHandle and templateName are required");
            return Upsert(new GcmTemplateRegistration { mPNSHandle = pnsHandle, mName = templateName, mTemplateBody = template, mTags = Tags(tags) });
        }

        public Registration registerBaidu(string userId, string channelId, object[] tags) =>
            Upsert(new BaiduNativeRegistration { mPNSHandle = userId + "-" + channelId, mUserId = userId, mChannelId = channelId, mTags = Tags(tags) });

        public Registration registerBaiduTemplate(string userId, string channelId, string templateName, string template, object[] tags) =>
            Upsert(new GcmTemplateRegistration { mPNSHandle = userId + "-" + channelId, mName = templateName, mTemplateBody = template, mTags = Tags(tags) });

        void Remove(Func<Registration, bool> match, string what)
        {
            var list = Registrations();
            lock (list)
                if (list.RemoveAll(r => match(r)) > 0)
                    Console.WriteLine("I/NotificationHub: {0} unregistered {1}", path, what);
        }

        public void unregister() => Remove(r => r.mName == Registration.DefaultName, Registration.DefaultName);

        public void unregisterTemplate(string templateName) => Remove(r => r.mName == templateName, templateName);

        /// <summary>
        /// Only this device's list is searched; the library asks the hub's service for every
        /// registration with that handle and deletes each.
        /// </summary>
        public void unregisterAll(string pnsHandle) => Remove(r => r.mPNSHandle == pnsHandle, "all of " + pnsHandle);
    }

    public abstract class Registration
    {
        public const string DefaultName = "$Default";

        protected internal string mName = DefaultName, mRegistrationId, mNotificationHubPath, mPNSHandle, mETag = "1", mURI;
        protected internal IList mTags = new ArrayList();
        protected internal DateTime mUpdated;

        public string getRegistrationId() => mRegistrationId;
        public string getPNSHandle() => mPNSHandle;
        public string getNotificationHubPath() => mNotificationHubPath;
        public string getName() => mName;
        public string getETag() => mETag;
        public string getURI() => mURI;
        public IList getTags() => mTags;
        public abstract string getSpecificPayloadNodeName();
    }

    public class GcmNativeRegistration : Registration
    {
        public override string getSpecificPayloadNodeName() => "GcmRegistrationDescription";
    }

    public class TemplateRegistration : Registration
    {
        protected internal string mTemplateBody;
        public string getBodyTemplate() => mTemplateBody;
        public string getTemplateName() => mName;
        public override string getSpecificPayloadNodeName() => "TemplateRegistrationDescription";
    }

    public class GcmTemplateRegistration : TemplateRegistration
    {
        public override string getSpecificPayloadNodeName() => "GcmTemplateRegistrationDescription";
    }

    public class BaiduNativeRegistration : Registration
    {
        protected internal string mUserId, mChannelId;
        public override string getSpecificPayloadNodeName() => "BaiduRegistrationDescription";
    }
}

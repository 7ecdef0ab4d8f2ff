// Stand-in for the Java peer base classes of Mono.Android (no Java VM on these machines).
// A peer is a managed object with a handle; handles are kept in a table so GetObject finds the peer.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        static readonly Dictionary<IntPtr, object> peers = new Dictionary<IntPtr, object>();

        // Set by the JNI runtime stand-in: makes a peer for a handle that has none yet.
        public static Func<IntPtr, Type, object> PeerActivator;

        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        // Keeps a peer that is not a Java.Lang.Object (a Java.Lang.Throwable) findable by its handle.
        internal static void AddPeer(IntPtr handle, object peer)
        {
            if (handle != IntPtr.Zero)
                lock (peers) peers[handle] = peer;
        }

        public IntPtr Handle { get; private set; }

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            AddPeer(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return GetPeer(handle, typeof(T)) as T;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            return GetPeer(handle, typeof(T)) as T;
        }

        public static Object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            return GetPeer(handle, type) as Object;
        }

        internal static object GetPeer(IntPtr handle, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (peers)
                if (peers.TryGetValue(handle, out var peer))
                    return peer;
            return PeerActivator?.Invoke(handle, type);
        }

        /// <summary>
        /// Gives the managed type name, where Mono.Android's Java.Lang.Object returns the Java
        /// object's toString().
        /// </summary>
        public override string ToString() => GetType().FullName;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (Handle != IntPtr.Zero)
                lock (peers) peers.Remove(Handle);
            Handle = IntPtr.Zero;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }
}

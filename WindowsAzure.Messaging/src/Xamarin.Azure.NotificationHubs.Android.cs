/*
 * Exposes Java push-hub classes to managed code over JNI. It covers a hub client with connection
 * settings and registration calls, an exception type that carries an integer status code and has
 * two subtypes, and a sealed factory reached through a static Instance getter. Managed members
 * resolve the Java class once into a static handle, look up each method ID on first use, and call
 * into Java, converting returned local references to managed strings or wrappers. In the other
 * direction, Java calls into overridden members land in static n_ handlers, which wrap the raw
 * references, call the managed member and convert the result back. Class handles and method IDs
 * are static per class, so all instances share them.
 */
using System;
using System.Text;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.OS;


namespace WindowsAzure.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/NotificationHub", DoNotGenerateAcw=true)]
	public partial class NotificationHub : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI handle for the Java class; it stays zero until class_ref first resolves it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its JNI name through FindClass, which fills java_class_handle
		/// on the first read and returns the cached handle afterwards; every method ID lookup in
		/// this class depends on this handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/NotificationHub", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own implementations are called nonvirtually when the runtime type
		/// is a managed subclass; see the GetType() check in each getter and method.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares this with GetType(): equal means the object is exactly this wrapper
		/// type, so a plain virtual Java call is made.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (NotificationHub); }
		}

		/// <summary>
		/// Wraps an existing Java object reference; transfer says whether the wrapper takes over
		/// that reference or leaves it with the caller.
		/// </summary>
		protected NotificationHub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/constructor[@name='NotificationHub' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.Context']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V", "")]
		public unsafe NotificationHub (string notificationHubPath, string connectionString, global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_notificationHubPath = JNIEnv.NewString (notificationHubPath);
			IntPtr native_connectionString = JNIEnv.NewString (connectionString);
			try {
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/Context;)V");
				SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Landroid_content_Context_, new JValue (native_notificationHubPath), new JValue (native_connectionString), new JValue (context)), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_notificationHubPath);
				JNIEnv.DeleteLocalRef (native_connectionString);
			}
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of getConnectionString; the getter's Register
		/// attribute names GetGetConnectionStringHandler as the place to obtain it.
		/// </summary>
		static Delegate cb_getConnectionString;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request only and returns the same instance afterwards,
		/// wrapping n_GetConnectionString in a form usable as a native callback.
		/// </summary>
		static Delegate GetGetConnectionStringHandler ()
		{
			if (cb_getConnectionString == null)
				cb_getConnectionString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionString);
			return cb_getConnectionString;
		}

		/// <summary>
		/// Runs when Java invokes getConnectionString on an object backed by a managed subclass: it
		/// finds the managed peer for native__this and returns that peer's ConnectionString as a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetConnectionString (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI caller, so the wrapper must
			// not release it.
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a local reference, and the JNI caller receives it as the return
			// value.
			return JNIEnv.NewString (__this.ConnectionString);
		}
#pragma warning restore 0169

		static Delegate cb_setConnectionString_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetConnectionString_Ljava_lang_String_Handler ()
		{
			if (cb_setConnectionString_Ljava_lang_String_ == null)
				cb_setConnectionString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetConnectionString_Ljava_lang_String_);
			return cb_setConnectionString_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed setter path: the incoming string reference is read without taking
		/// ownership, converted, and assigned to the managed ConnectionString.
		/// </summary>
		static void n_SetConnectionString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connectionString)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_connectionString, JniHandleOwnership.DoNotTransfer);
			__this.ConnectionString = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getConnectionString; it stays zero until the first getter call looks it
		/// up.
		/// </summary>
		static IntPtr id_getConnectionString;
		static IntPtr id_setConnectionString_Ljava_lang_String_;
		public virtual unsafe string ConnectionString {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='getConnectionString' and count(parameter)=0]"
			[Register ("getConnectionString", "()Ljava/lang/String;", "GetGetConnectionStringHandler")]
			get {
				// The ID is resolved against class_ref once and stored in the static field, so
				// later calls skip the lookup.
				if (id_getConnectionString == IntPtr.Zero)
					id_getConnectionString = JNIEnv.GetMethodID (class_ref, "getConnectionString", "()Ljava/lang/String;");
				try {

					// For a managed subclass, a virtual Java call could dispatch back through
					// n_GetConnectionString into the subclass override and recurse. The nonvirtual
					// call runs the Java implementation in ThresholdClass instead. That branch
					// looks up its method ID on every call rather than caching it.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getConnectionString), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setConnectionString", "(Ljava/lang/String;)V", "GetSetConnectionString_Ljava_lang_String_Handler")]
			set {
				if (id_setConnectionString_Ljava_lang_String_ == IntPtr.Zero)
					id_setConnectionString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setConnectionString", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				try {

					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setConnectionString_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setConnectionString", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getNotificationHubPath;
#pragma warning disable 0169
		static Delegate GetGetNotificationHubPathHandler ()
		{
			if (cb_getNotificationHubPath == null)
				cb_getNotificationHubPath = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNotificationHubPath);
			return cb_getNotificationHubPath;
		}

		/// <summary>
		/// Same callback pattern as n_GetConnectionString, applied to the hub path.
		/// </summary>
		static IntPtr n_GetNotificationHubPath (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NotificationHubPath);
		}
#pragma warning restore 0169

		static Delegate cb_setNotificationHubPath_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetNotificationHubPath_Ljava_lang_String_Handler ()
		{
			if (cb_setNotificationHubPath_Ljava_lang_String_ == null)
				cb_setNotificationHubPath_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNotificationHubPath_Ljava_lang_String_);
			return cb_setNotificationHubPath_Ljava_lang_String_;
		}

		static void n_SetNotificationHubPath_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_notificationHubPath)
		{
			// The peer is looked up without taking ownership of native__this, as in every other
			// handler.
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_notificationHubPath, JniHandleOwnership.DoNotTransfer);
			__this.NotificationHubPath = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getNotificationHubPath;
		static IntPtr id_setNotificationHubPath_Ljava_lang_String_;
		public virtual unsafe string NotificationHubPath {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='getNotificationHubPath' and count(parameter)=0]"
			[Register ("getNotificationHubPath", "()Ljava/lang/String;", "GetGetNotificationHubPathHandler")]
			get {
				if (id_getNotificationHubPath == IntPtr.Zero)
					id_getNotificationHubPath = JNIEnv.GetMethodID (class_ref, "getNotificationHubPath", "()Ljava/lang/String;");
				try {

					// TransferLocalRef lets GetString release the local reference returned by Java
					// once the text is copied, so repeated reads do not pile up local references.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNotificationHubPath), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNotificationHubPath", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setNotificationHubPath", "(Ljava/lang/String;)V", "GetSetNotificationHubPath_Ljava_lang_String_Handler")]
			set {
				if (id_setNotificationHubPath_Ljava_lang_String_ == IntPtr.Zero)
					id_setNotificationHubPath_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setNotificationHubPath", "(Ljava/lang/String;)V");
				IntPtr native_value = JNIEnv.NewString (value);
				try {

					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setNotificationHubPath_Ljava_lang_String_, new JValue (native_value));
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setNotificationHubPath", "(Ljava/lang/String;)V"), new JValue (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Callback delegate for register with one string and one string array; the suffix spells
		/// out that JNI parameter signature.
		/// </summary>
		static Delegate cb_register_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRegister_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_register_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_register_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Register_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_register_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Converts both arguments from JNI references, calls the managed Register, and returns its
		/// result to Java. Example: Java passes a handle string and a two-tag array; p1 becomes a
		/// two-element string[], the managed override runs, and the elements are then written back
		/// into the Java array.
		/// </summary>
		static IntPtr n_Register_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pnsHandle, IntPtr native_tags)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_pnsHandle, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed string[]; a null Java array gives
			// null here, which the check below relies on.
			string[] p1 = (string[]) JNIEnv.GetArray (native_tags, JniHandleOwnership.DoNotTransfer, typeof (string));
			// ToLocalJniHandle turns the managed result into a local reference that Java owns once
			// the handler returns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Register (p0, p1));
			// Writes p1 back into the Java array so element changes made by the managed override
			// are visible to the Java caller; this is skipped when Java passed no array.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_tags);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_register_Ljava_lang_String_arrayLjava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='register' and count(parameter)=2]"
		[Register ("register", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;", "GetRegister_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::WindowsAzure.Messaging.Registration Register (string pnsHandle, params string[] tags)
		{
			if (id_register_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_register_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "register", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;");
			IntPtr native_pnsHandle = JNIEnv.NewString (pnsHandle);
			IntPtr native_tags = JNIEnv.NewArray (tags);
			try {

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (JNIEnv.CallObjectMethod  (Handle, id_register_Ljava_lang_String_arrayLjava_lang_String_, new JValue (native_pnsHandle), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "register", "(Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;"), new JValue (native_pnsHandle), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
			} finally {
				if (tags != null) {
					JNIEnv.CopyArray (native_tags, tags);
				}
				JNIEnv.DeleteLocalRef (native_pnsHandle);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		static Delegate cb_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRegisterBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Same flow as the register handler, with two leading strings, userId then channelId,
		/// before the tag array; only the tag array is copied back afterwards.
		/// </summary>
		static IntPtr n_RegisterBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userId, IntPtr native_channelId, IntPtr native_tags)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_channelId, JniHandleOwnership.DoNotTransfer);
			string[] p2 = (string[]) JNIEnv.GetArray (native_tags, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RegisterBaidu (p0, p1, p2));
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_tags);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='registerBaidu' and count(parameter)=3]"
		[Register ("registerBaidu", "(Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;", "GetRegisterBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::WindowsAzure.Messaging.Registration RegisterBaidu (string userId, string channelId, params string[] tags)
		{
			if (id_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "registerBaidu", "(Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;");
			IntPtr native_userId = JNIEnv.NewString (userId);
			IntPtr native_channelId = JNIEnv.NewString (channelId);
			IntPtr native_tags = JNIEnv.NewArray (tags);
			try {

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (JNIEnv.CallObjectMethod  (Handle, id_registerBaidu_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_, new JValue (native_userId), new JValue (native_channelId), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerBaidu", "(Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/Registration;"), new JValue (native_userId), new JValue (native_channelId), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
			} finally {
				if (tags != null) {
					JNIEnv.CopyArray (native_tags, tags);
				}
				JNIEnv.DeleteLocalRef (native_userId);
				JNIEnv.DeleteLocalRef (native_channelId);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		/// <summary>
		/// Delegate type lists seven IntPtr slots: the JNI environment, the object, five arguments,
		/// and the returned reference.
		/// </summary>
		static Delegate cb_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRegisterBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Converts the five inputs in order, p0 through p4. The four strings are one-way
		/// conversions, while the tag array p4 is the only argument copied back to Java after
		/// RegisterBaiduTemplate returns.
		/// </summary>
		static IntPtr n_RegisterBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userId, IntPtr native_channelId, IntPtr native_templateName, IntPtr native_template, IntPtr native_tags)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_channelId, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_templateName, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_template, JniHandleOwnership.DoNotTransfer);
			string[] p4 = (string[]) JNIEnv.GetArray (native_tags, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RegisterBaiduTemplate (p0, p1, p2, p3, p4));
			if (p4 != null)
				JNIEnv.CopyArray (p4, native_tags);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='registerBaiduTemplate' and count(parameter)=5]"
		[Register ("registerBaiduTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;", "GetRegisterBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::WindowsAzure.Messaging.TemplateRegistration RegisterBaiduTemplate (string userId, string channelId, string templateName, string template, params string[] tags)
		{
			if (id_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "registerBaiduTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;");
			IntPtr native_userId = JNIEnv.NewString (userId);
			IntPtr native_channelId = JNIEnv.NewString (channelId);
			IntPtr native_templateName = JNIEnv.NewString (templateName);
			IntPtr native_template = JNIEnv.NewString (template);
			IntPtr native_tags = JNIEnv.NewArray (tags);
			try {

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (JNIEnv.CallObjectMethod  (Handle, id_registerBaiduTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_, new JValue (native_userId), new JValue (native_channelId), new JValue (native_templateName), new JValue (native_template), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerBaiduTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;"), new JValue (native_userId), new JValue (native_channelId), new JValue (native_templateName), new JValue (native_template), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
			} finally {
				if (tags != null) {
					JNIEnv.CopyArray (native_tags, tags);
				}
				JNIEnv.DeleteLocalRef (native_userId);
				JNIEnv.DeleteLocalRef (native_channelId);
				JNIEnv.DeleteLocalRef (native_templateName);
				JNIEnv.DeleteLocalRef (native_template);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		static Delegate cb_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRegisterTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler ()
		{
			if (cb_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == null)
				cb_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_);
			return cb_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Handles registerTemplate with three strings (pnsHandle, templateName, template) and a
		/// tag array, and copies the tags back like the other register handlers.
		/// </summary>
		static IntPtr n_RegisterTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pnsHandle, IntPtr native_templateName, IntPtr native_template, IntPtr native_tags)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_pnsHandle, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_templateName, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_template, JniHandleOwnership.DoNotTransfer);
			string[] p3 = (string[]) JNIEnv.GetArray (native_tags, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RegisterTemplate (p0, p1, p2, p3));
			if (p3 != null)
				JNIEnv.CopyArray (p3, native_tags);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='registerTemplate' and count(parameter)=4]"
		[Register ("registerTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;", "GetRegisterTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::WindowsAzure.Messaging.TemplateRegistration RegisterTemplate (string pnsHandle, string templateName, string template, params string[] tags)
		{
			if (id_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ == IntPtr.Zero)
				id_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "registerTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;");
			IntPtr native_pnsHandle = JNIEnv.NewString (pnsHandle);
			IntPtr native_templateName = JNIEnv.NewString (templateName);
			IntPtr native_template = JNIEnv.NewString (template);
			IntPtr native_tags = JNIEnv.NewArray (tags);
			try {

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (JNIEnv.CallObjectMethod  (Handle, id_registerTemplate_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_arrayLjava_lang_String_, new JValue (native_pnsHandle), new JValue (native_templateName), new JValue (native_template), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "registerTemplate", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/String;)Lcom/microsoft/windowsazure/messaging/TemplateRegistration;"), new JValue (native_pnsHandle), new JValue (native_templateName), new JValue (native_template), new JValue (native_tags)), JniHandleOwnership.TransferLocalRef);
			} finally {
				if (tags != null) {
					JNIEnv.CopyArray (native_tags, tags);
				}
				JNIEnv.DeleteLocalRef (native_pnsHandle);
				JNIEnv.DeleteLocalRef (native_templateName);
				JNIEnv.DeleteLocalRef (native_template);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

		/// <summary>
		/// Delegate for the void, argument-free unregister callback; it is created on first
		/// request.
		/// </summary>
		static Delegate cb_unregister;
#pragma warning disable 0169
		static Delegate GetUnregisterHandler ()
		{
			if (cb_unregister == null)
				cb_unregister = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Unregister);
			return cb_unregister;
		}

		/// <summary>
		/// There are no arguments to convert and nothing to return, so the handler only resolves
		/// the managed peer and calls Unregister.
		/// </summary>
		static void n_Unregister (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Unregister ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for unregister, filled by the first managed call.
		/// </summary>
		static IntPtr id_unregister;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='unregister' and count(parameter)=0]"
		[Register ("unregister", "()V", "GetUnregisterHandler")]
		public virtual unsafe void Unregister ()
		{
			if (id_unregister == IntPtr.Zero)
				id_unregister = JNIEnv.GetMethodID (class_ref, "unregister", "()V");
			try {

				// Void JNI call. A managed subclass instance takes the nonvirtual path, so Java's
				// own unregister runs instead of dispatching back into the override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_unregister);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unregister", "()V"));
			} finally {
			}
		}

		static Delegate cb_unregisterAll_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUnregisterAll_Ljava_lang_String_Handler ()
		{
			if (cb_unregisterAll_Ljava_lang_String_ == null)
				cb_unregisterAll_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UnregisterAll_Ljava_lang_String_);
			return cb_unregisterAll_Ljava_lang_String_;
		}

		/// <summary>
		/// Takes one string, the PNS handle, and passes it to the managed UnregisterAll; nothing is
		/// returned or copied back.
		/// </summary>
		static void n_UnregisterAll_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pnsHandle)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_pnsHandle, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterAll (p0);
		}
#pragma warning restore 0169

		static IntPtr id_unregisterAll_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='unregisterAll' and count(parameter)=1]"
		[Register ("unregisterAll", "(Ljava/lang/String;)V", "GetUnregisterAll_Ljava_lang_String_Handler")]
		public virtual unsafe void UnregisterAll (string pnsHandle)
		{
			if (id_unregisterAll_Ljava_lang_String_ == IntPtr.Zero)
				id_unregisterAll_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "unregisterAll", "(Ljava/lang/String;)V");
			IntPtr native_pnsHandle = JNIEnv.NewString (pnsHandle);
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_unregisterAll_Ljava_lang_String_, new JValue (native_pnsHandle));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unregisterAll", "(Ljava/lang/String;)V"), new JValue (native_pnsHandle));
			} finally {
				JNIEnv.DeleteLocalRef (native_pnsHandle);
			}
		}

		static Delegate cb_unregisterTemplate_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUnregisterTemplate_Ljava_lang_String_Handler ()
		{
			if (cb_unregisterTemplate_Ljava_lang_String_ == null)
				cb_unregisterTemplate_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UnregisterTemplate_Ljava_lang_String_);
			return cb_unregisterTemplate_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the template name to the managed UnregisterTemplate; the string reference stays
		/// owned by the Java caller.
		/// </summary>
		static void n_UnregisterTemplate_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_templateName)
		{
			global::WindowsAzure.Messaging.NotificationHub __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_templateName, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterTemplate (p0);
		}
#pragma warning restore 0169

		static IntPtr id_unregisterTemplate_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHub']/method[@name='unregisterTemplate' and count(parameter)=1]"
		[Register ("unregisterTemplate", "(Ljava/lang/String;)V", "GetUnregisterTemplate_Ljava_lang_String_Handler")]
		public virtual unsafe void UnregisterTemplate (string templateName)
		{
			if (id_unregisterTemplate_Ljava_lang_String_ == IntPtr.Zero)
				id_unregisterTemplate_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "unregisterTemplate", "(Ljava/lang/String;)V");
			IntPtr native_templateName = JNIEnv.NewString (templateName);
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_unregisterTemplate_Ljava_lang_String_, new JValue (native_templateName));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unregisterTemplate", "(Ljava/lang/String;)V"), new JValue (native_templateName));
			} finally {
				JNIEnv.DeleteLocalRef (native_templateName);
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHubException']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/NotificationHubException", DoNotGenerateAcw=true)]
	public class NotificationHubException : global::Java.Lang.Exception {
		/// <summary>
		/// Class handle cache for the exception type, separate from NotificationHub's cache.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/NotificationHubException", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (NotificationHubException); }
		}

		/// <summary>
		/// This is the class's only constructor, so managed code gets instances only by wrapping
		/// existing Java exception objects.
		/// </summary>
		protected NotificationHubException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getStatusCode;
#pragma warning disable 0169
		static Delegate GetGetStatusCodeHandler ()
		{
			if (cb_getStatusCode == null)
				cb_getStatusCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetStatusCode);
			return cb_getStatusCode;
		}

		/// <summary>
		/// Returns the managed StatusCode directly; a primitive int needs no reference conversion
		/// on the way back to Java.
		/// </summary>
		static int n_GetStatusCode (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.NotificationHubException __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.NotificationHubException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StatusCode;
		}
#pragma warning restore 0169

		static IntPtr id_getStatusCode;
		public virtual unsafe int StatusCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHubException']/method[@name='getStatusCode' and count(parameter)=0]"
			[Register ("getStatusCode", "()I", "GetGetStatusCodeHandler")]
			get {
				if (id_getStatusCode == IntPtr.Zero)
					id_getStatusCode = JNIEnv.GetMethodID (class_ref, "getStatusCode", "()I");
				try {

					// CallIntMethod yields the Java int as a C# int. The two subclasses below do
					// not override ThresholdType, so for them GetType() differs from
					// NotificationHubException and this getter takes the nonvirtual path into
					// NotificationHubException's getStatusCode.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getStatusCode);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getStatusCode", "()I"));
				} finally {
				}
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHubResourceNotFoundException']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/NotificationHubResourceNotFoundException", DoNotGenerateAcw=true)]
	public class NotificationHubResourceNotFoundException : global::WindowsAzure.Messaging.NotificationHubException {
		/// <summary>
		/// Adds no members: it inherits StatusCode, class handle and threshold from
		/// NotificationHubException, while its Register attribute maps it to its own Java class.
		/// </summary>
		protected NotificationHubResourceNotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='NotificationHubUnauthorizedException']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/NotificationHubUnauthorizedException", DoNotGenerateAcw=true)]
	public class NotificationHubUnauthorizedException : global::WindowsAzure.Messaging.NotificationHubException {
		/// <summary>
		/// Also only a wrapping constructor; catch blocks can tell the two failure kinds apart by
		/// managed type while reading StatusCode from the base.
		/// </summary>
		protected NotificationHubUnauthorizedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='PnsSpecificRegistrationFactory']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/PnsSpecificRegistrationFactory", DoNotGenerateAcw=true)]
	public sealed class PnsSpecificRegistrationFactory : global::Java.Lang.Object {
		/// <summary>
		/// Class handle for the factory, cached the same way as in the other two classes.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/PnsSpecificRegistrationFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PnsSpecificRegistrationFactory); }
		}

		/// <summary>
		/// Internal constructor, so code outside this assembly cannot wrap a raw reference; the
		/// public way to get an instance is the static Instance property.
		/// </summary>
		internal PnsSpecificRegistrationFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getAPIOrigin;
		public unsafe string APIOrigin {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='PnsSpecificRegistrationFactory']/method[@name='getAPIOrigin' and count(parameter)=0]"
			[Register ("getAPIOrigin", "()Ljava/lang/String;", "GetGetAPIOriginHandler")]
			get {
				// The class is sealed, so no subclass can need the nonvirtual path, and the getter
				// always makes a plain virtual call.
				if (id_getAPIOrigin == IntPtr.Zero)
					id_getAPIOrigin = JNIEnv.GetMethodID (class_ref, "getAPIOrigin", "()Ljava/lang/String;");
				try {
					// The returned local reference is released after conversion to a managed
					// string.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAPIOrigin), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getInstance;
		public static unsafe global::WindowsAzure.Messaging.PnsSpecificRegistrationFactory Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='PnsSpecificRegistrationFactory']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/microsoft/windowsazure/messaging/PnsSpecificRegistrationFactory;", "GetGetInstanceHandler")]
			get {
				// Static getter: the ID comes from GetStaticMethodID, and the call targets
				// class_ref rather than an instance Handle.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/microsoft/windowsazure/messaging/PnsSpecificRegistrationFactory;");
				try {
					// GetObject wraps the returned local reference in a managed
					// PnsSpecificRegistrationFactory, taking ownership of it through
					// TransferLocalRef.
					return global::Java.Lang.Object.GetObject<WindowsAzure.Messaging.PnsSpecificRegistrationFactory> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getPNSHandleFieldName;
		public unsafe string PNSHandleFieldName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='PnsSpecificRegistrationFactory']/method[@name='getPNSHandleFieldName' and count(parameter)=0]"
			[Register ("getPNSHandleFieldName", "()Ljava/lang/String;", "GetGetPNSHandleFieldNameHandler")]
			get {
				// Same cached-ID, virtual-call pattern as APIOrigin, resolved against the
				// factory's class_ref.
				if (id_getPNSHandleFieldName == IntPtr.Zero)
					id_getPNSHandleFieldName = JNIEnv.GetMethodID (class_ref, "getPNSHandleFieldName", "()Ljava/lang/String;");
				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPNSHandleFieldName), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_createNativeRegistration_Ljava_lang_String_;

		static IntPtr id_createTemplateRegistration_Ljava_lang_String_;

		static IntPtr id_isTemplateRegistration_Ljava_lang_String_;

		static IntPtr id_setRegistrationType_Lcom_microsoft_windowsazure_messaging_Registration_RegistrationType_;

	}
}

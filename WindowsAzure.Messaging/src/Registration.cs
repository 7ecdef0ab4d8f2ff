/*
 * Exposes a Java registration class from the Azure messaging library to C#. Managed code can read
 * and write its fields, call its getters and XML helpers, and supply overrides that Java calls
 * back into. Outbound, each member looks up a JNI field or method ID once, caches it in a static,
 * and then works through JNIEnv on Handle. Along the way it converts Java strings, lists, dates
 * and enum objects into managed values and releases the local references it creates. Inbound, the
 * Register attributes name Get...Handler methods; these build and cache delegates to the n_
 * methods, which wrap the Java arguments without taking ownership and call the managed member. The
 * nested RegistrationType exposes the Java enum constants and its values() array, and every ID
 * lookup depends on class_ref resolving first.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace WindowsAzure.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/Registration", DoNotGenerateAcw=true)]
	public abstract partial class Registration : Java.Lang.Object {

		/// <summary>
		/// JNI field IDs for the Java instance fields, one per M-property below. Each stays zero
		/// until its property is first read or written. A field ID belongs to the class rather than
		/// to an object, so one static value serves every instance.
		/// </summary>
		static IntPtr mETag_jfieldId;
		static IntPtr mExpirationTime_jfieldId;
		static IntPtr mName_jfieldId;
		static IntPtr mNotificationHubPath_jfieldId;
		static IntPtr mPNSHandle_jfieldId;
		static IntPtr mRegistrationId_jfieldId;
		static IntPtr mRegistrationType_jfieldId;
		static IntPtr mTags_jfieldId;
		static IntPtr mURI_jfieldId;
		static IntPtr mUpdated_jfieldId;
		/// <summary>
		/// Cached Java class reference that class_ref fills on first use; zero until then.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_getNodeValue_Lorg_w3c_dom_Element_Ljava_lang_String_;

		/// <summary>
		/// Wraps an existing Java object. transfer tells the base class whether this wrapper takes
		/// over javaReference (for example TransferLocalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		protected Registration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Looks up the Java class by its JNI name and stores the result in java_class_handle
		/// through the ref argument. Every GetFieldID and GetMethodID call in this class goes
		/// through this property, so the class must be loadable before any member is used.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/Registration", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type that the getters
		/// and methods below compare against GetType() when choosing between virtual and
		/// non-virtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override System.Type ThresholdType {
			get { return typeof (Registration); }
		}

		/// <summary>
		/// Reads and writes the Java field mETag directly, bypassing any Java getter or setter.
		/// </summary>
		[Register ("mETag")]
		protected string METag {
			get {
				// Lazy lookup by field name and JNI type signature; a mismatch with the Java class
				// makes the lookup fail on first access rather than at load time.
				if (mETag_jfieldId == IntPtr.Zero)
					mETag_jfieldId = JNIEnv.GetFieldID (class_ref, "mETag", "Ljava/lang/String;");
				// GetObjectField returns a new local reference, and GetString with
				// TransferLocalRef both converts it to a managed string and releases that
				// reference.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mETag_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Builds a Java string as a local reference, stores it in the field and then deletes
			// the local reference in finally. The field holds its own reference to the string, so
			// the stored value survives the deletion, and the local is freed even if SetField
			// throws.
			set {
				if (mETag_jfieldId == IntPtr.Zero)
					mETag_jfieldId = JNIEnv.GetFieldID (class_ref, "mETag", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mETag_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same direct field access as METag, applied to mExpirationTime. The value is the field's
		/// raw string, unlike the ExpirationTime property, which calls a Java getter returning a
		/// Date.
		/// </summary>
		[Register ("mExpirationTime")]
		protected string MExpirationTime {
			get {
				if (mExpirationTime_jfieldId == IntPtr.Zero)
					mExpirationTime_jfieldId = JNIEnv.GetFieldID (class_ref, "mExpirationTime", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mExpirationTime_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mExpirationTime_jfieldId == IntPtr.Zero)
					mExpirationTime_jfieldId = JNIEnv.GetFieldID (class_ref, "mExpirationTime", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mExpirationTime_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same direct field access as METag, applied to mName.
		/// </summary>
		[Register ("mName")]
		protected string MName {
			get {
				if (mName_jfieldId == IntPtr.Zero)
					mName_jfieldId = JNIEnv.GetFieldID (class_ref, "mName", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mName_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mName_jfieldId == IntPtr.Zero)
					mName_jfieldId = JNIEnv.GetFieldID (class_ref, "mName", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mName_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same direct field access as METag, applied to mNotificationHubPath; the
		/// NotificationHubPath property reads the same data through the Java getter instead.
		/// </summary>
		[Register ("mNotificationHubPath")]
		protected string MNotificationHubPath {
			get {
				if (mNotificationHubPath_jfieldId == IntPtr.Zero)
					mNotificationHubPath_jfieldId = JNIEnv.GetFieldID (class_ref, "mNotificationHubPath", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mNotificationHubPath_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mNotificationHubPath_jfieldId == IntPtr.Zero)
					mNotificationHubPath_jfieldId = JNIEnv.GetFieldID (class_ref, "mNotificationHubPath", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mNotificationHubPath_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same direct field access as METag, applied to mPNSHandle.
		/// </summary>
		[Register ("mPNSHandle")]
		protected string MPNSHandle {
			get {
				if (mPNSHandle_jfieldId == IntPtr.Zero)
					mPNSHandle_jfieldId = JNIEnv.GetFieldID (class_ref, "mPNSHandle", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mPNSHandle_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mPNSHandle_jfieldId == IntPtr.Zero)
					mPNSHandle_jfieldId = JNIEnv.GetFieldID (class_ref, "mPNSHandle", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mPNSHandle_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Same direct field access as METag, applied to mRegistrationId.
		/// </summary>
		[Register ("mRegistrationId")]
		protected string MRegistrationId {
			get {
				if (mRegistrationId_jfieldId == IntPtr.Zero)
					mRegistrationId_jfieldId = JNIEnv.GetFieldID (class_ref, "mRegistrationId", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mRegistrationId_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mRegistrationId_jfieldId == IntPtr.Zero)
					mRegistrationId_jfieldId = JNIEnv.GetFieldID (class_ref, "mRegistrationId", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mRegistrationId_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Public, unlike the other field wrappers. It reads and writes the enum-typed field
		/// mRegistrationType, whose JNI signature uses the nested-class name with a dollar sign.
		/// </summary>
		[Register ("mRegistrationType")]
		public Registration.RegistrationType MRegistrationType {
			get {
				if (mRegistrationType_jfieldId == IntPtr.Zero)
					mRegistrationType_jfieldId = JNIEnv.GetFieldID (class_ref, "mRegistrationType", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mRegistrationType_jfieldId);
				// GetObject wraps the returned enum object as a managed RegistrationType and
				// releases the local reference it came from.
				return GetObject<Registration.RegistrationType> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mRegistrationType_jfieldId == IntPtr.Zero)
					mRegistrationType_jfieldId = JNIEnv.GetFieldID (class_ref, "mRegistrationType", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
				// ToLocalJniHandle yields a local reference to the Java enum object behind value;
				// that reference is deleted once SetField has stored it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mRegistrationType_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java List field mTags as a non-generic IList, whereas Tags goes
		/// through the Java getter and returns IList&lt;string&gt;.
		/// </summary>
		[Register ("mTags")]
		protected System.Collections.IList MTags {
			get {
				if (mTags_jfieldId == IntPtr.Zero)
					mTags_jfieldId = JNIEnv.GetFieldID (class_ref, "mTags", "Ljava/util/List;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mTags_jfieldId);
				return JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mTags_jfieldId == IntPtr.Zero)
					mTags_jfieldId = JNIEnv.GetFieldID (class_ref, "mTags", "Ljava/util/List;");
				// Converts the managed list into a Java list local reference, which is released
				// after the field has taken its own reference.
				IntPtr native_value = JavaList.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mTags_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("mURI")]
		protected string MURI {
			get {
				if (mURI_jfieldId == IntPtr.Zero)
					mURI_jfieldId = JNIEnv.GetFieldID (class_ref, "mURI", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mURI_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mURI_jfieldId == IntPtr.Zero)
					mURI_jfieldId = JNIEnv.GetFieldID (class_ref, "mURI", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mURI_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("mUpdated")]
		protected string MUpdated {
			get {
				if (mUpdated_jfieldId == IntPtr.Zero)
					mUpdated_jfieldId = JNIEnv.GetFieldID (class_ref, "mUpdated", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mUpdated_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mUpdated_jfieldId == IntPtr.Zero)
					mUpdated_jfieldId = JNIEnv.GetFieldID (class_ref, "mUpdated", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mUpdated_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Subclasses must supply this name. Java reaches the managed value through
		/// n_GetSpecificPayloadNodeName, which is registered by the handler named in the attribute.
		/// </summary>
		protected abstract string SpecificPayloadNodeName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getSpecificPayloadNodeName' and count(parameter)=0]"
			[Register ("getSpecificPayloadNodeName", "()Ljava/lang/String;", "GetGetSpecificPayloadNodeNameHandler")]
			get;
		}

		/// <summary>
		/// Calls the Java method getExpirationTime instead of reading a field, and returns the
		/// result as a managed wrapper around java.util.Date.
		/// </summary>
		public virtual Java.Util.Date ExpirationTime {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getExpirationTime' and count(parameter)=0]"
			[Register ("getExpirationTime", "()Ljava/util/Date;", "GetGetExpirationTimeHandler")]
			get {
				// The cached ID is used only on the virtual-call branch; the other branch looks
				// its ID up on every call.
				if (id_getExpirationTime == IntPtr.Zero)
					id_getExpirationTime = JNIEnv.GetMethodID (class_ref, "getExpirationTime", "()Ljava/util/Date;");
				try {

					// When the runtime type is exactly ThresholdType, a normal virtual Java call
					// is used. Otherwise the call is non-virtual on ThresholdClass. For example, a
					// managed subclass that overrides ExpirationTime and calls base.ExpirationTime
					// would, through a virtual call, land back in its own override via the Java
					// callback and recurse. The non-virtual call runs this Java class's
					// implementation instead.
					if (GetType () == ThresholdType)
						return GetObject<Java.Util.Date> (JNIEnv.CallObjectMethod  (Handle, id_getExpirationTime), JniHandleOwnership.TransferLocalRef);
					else
						return GetObject<Java.Util.Date> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getExpirationTime", "()Ljava/util/Date;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Calls the Java getter getNotificationHubPath and converts the returned string, freeing
		/// its local reference. Dispatch follows the same threshold rule as ExpirationTime.
		/// </summary>
		public virtual unsafe string NotificationHubPath {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getNotificationHubPath' and count(parameter)=0]"
			[Register ("getNotificationHubPath", "()Ljava/lang/String;", "GetGetNotificationHubPathHandler")]
			get {
				if (id_getNotificationHubPath == IntPtr.Zero)
					id_getNotificationHubPath = JNIEnv.GetMethodID (class_ref, "getNotificationHubPath", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNotificationHubPath), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNotificationHubPath", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Calls the Java getter getPNSHandle and converts the string result, using the same
		/// dispatch rule as ExpirationTime.
		/// </summary>
		public virtual unsafe string PNSHandle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getPNSHandle' and count(parameter)=0]"
			[Register ("getPNSHandle", "()Ljava/lang/String;", "GetGetPNSHandleHandler")]
			get {
				if (id_getPNSHandle == IntPtr.Zero)
					id_getPNSHandle = JNIEnv.GetMethodID (class_ref, "getPNSHandle", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPNSHandle), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPNSHandle", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Calls the Java getter getRegistrationId and converts the string result, using the same
		/// dispatch rule as ExpirationTime.
		/// </summary>
		public virtual unsafe string RegistrationId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getRegistrationId' and count(parameter)=0]"
			[Register ("getRegistrationId", "()Ljava/lang/String;", "GetGetRegistrationIdHandler")]
			get {
				if (id_getRegistrationId == IntPtr.Zero)
					id_getRegistrationId = JNIEnv.GetMethodID (class_ref, "getRegistrationId", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRegistrationId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRegistrationId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Entry point when Java calls getSpecificPayloadNodeName. It wraps the Java this with
		/// DoNotTransfer, because the Java caller still owns that reference, reads the managed
		/// property, and hands back a new Java string as a local reference for the caller.
		/// </summary>
		unsafe static IntPtr n_GetSpecificPayloadNodeName (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SpecificPayloadNodeName);
		}

		/// <summary>
		/// Calls the Java getter getTags and wraps the returned java.util.List as a managed
		/// IList&lt;string&gt;, releasing the local reference.
		/// </summary>
		public virtual System.Collections.Generic.IList<string> Tags {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getTags' and count(parameter)=0]"
			[Register ("getTags", "()Ljava/util/List;", "GetGetTagsHandler")]
			get {
				if (id_getTags == IntPtr.Zero)
					id_getTags = JNIEnv.GetMethodID (class_ref, "getTags", "()Ljava/util/List;");
				try {

					if (GetType () == ThresholdType)
						return JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getTags), JniHandleOwnership.TransferLocalRef);
					else
						return JavaList<string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTags", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public virtual unsafe string URI {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getURI' and count(parameter)=0]"
			[Register ("getURI", "()Ljava/lang/String;", "GetGetURIHandler")]
			get {
				if (id_getURI == IntPtr.Zero)
					id_getURI = JNIEnv.GetMethodID (class_ref, "getURI", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getURI), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getURI", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='appendCustomPayload' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='org.w3c.dom.Element']]"
		[Register ("appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V", "GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler")]
		protected abstract void AppendCustomPayload (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement registrationDescription);

		/// <summary>
		/// Entry point when Java calls appendCustomPayload on a managed subclass. The this object,
		/// document and element are wrapped with DoNotTransfer so the caller's references are left
		/// intact, and then the abstract override runs.
		/// </summary>
		unsafe static void n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_doc, IntPtr native_registrationDescription)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IDocument __doc = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (native_doc, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement __registrationDescription = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_registrationDescription, JniHandleOwnership.DoNotTransfer);
			__this.AppendCustomPayload (__doc, __registrationDescription);
		}

		/// <summary>
		/// Delegate for the appendCustomPayload callback, created once by the handler below and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		/// <summary>
		/// Looked up by the name given in the Register attribute. It builds the delegate through
		/// JNINativeWrapper.CreateDelegate on first use and returns the same cached instance
		/// afterwards.
		/// </summary>
		static Delegate GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == null)
				cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_);
			return cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Entry point when Java calls appendNodeWithValue. Both Java strings are converted with
		/// DoNotTransfer, so the caller's local references are not freed here, and then the managed
		/// AppendNodeWithValue runs.
		/// </summary>
		unsafe static void n_AppendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_doc, IntPtr native_targetElement, IntPtr native_nodeName, IntPtr native_value)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IDocument __doc = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (native_doc, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement __targetElement = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_targetElement, JniHandleOwnership.DoNotTransfer);
			string __nodeName = JNIEnv.GetString (native_nodeName, JniHandleOwnership.DoNotTransfer);
			string __value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.AppendNodeWithValue (__doc, __targetElement, __nodeName, __value);
		}

		/// <summary>
		/// Cached callback delegate and cached method ID for appendNodeWithValue; both are zero or
		/// null until first needed.
		/// </summary>
		static Delegate cb_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_;
		static IntPtr id_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Registration handler for appendNodeWithValue; the six-IntPtr Action matches the env,
		/// this and four argument handles of n_AppendNodeWithValue.
		/// </summary>
		static Delegate GetAppendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_);
			return cb_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Cached callback delegate and cached method ID for appendTagsNode.
		/// </summary>
		static Delegate cb_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		static IntPtr id_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		/// <summary>
		/// Registration handler for appendTagsNode; it creates the delegate once and reuses it
		/// afterwards.
		/// </summary>
		static Delegate GetAppendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == null)
				cb_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_);
			return cb_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Entry point when Java calls appendTagsNode. It wraps the document and element without
		/// taking ownership and calls the managed AppendTagsNode.
		/// </summary>
		unsafe static void n_AppendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_doc, IntPtr native_registrationDescription)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IDocument __doc = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (native_doc, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement __registrationDescription = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_registrationDescription, JniHandleOwnership.DoNotTransfer);
			__this.AppendTagsNode (__doc, __registrationDescription);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='appendNodeWithValue' and count(parameter)=4]"
		[Register ("appendNodeWithValue", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;Ljava/lang/String;Ljava/lang/String;)V", "GetAppendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_Handler")]
		protected virtual unsafe void AppendNodeWithValue (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement targetElement, string nodeName, string value)
		{
			// Lazily resolves the method ID with the full four-parameter JNI signature; only the
			// virtual branch uses this cached ID.
			if (id_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "appendNodeWithValue", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;Ljava/lang/String;Ljava/lang/String;)V");
			// These two string references are created before the try, so the finally block can
			// always delete them, including when the Java call throws.
			IntPtr native_nodeName = JNIEnv.NewString (nodeName);
			IntPtr native_value = JNIEnv.NewString (value);
			try {

				// The same threshold dispatch as the getters: a non-virtual call on ThresholdClass
				// lets a managed override call base without looping back into itself. The document
				// and element are passed by their existing Java handles inside JValue.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_appendNodeWithValue_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Ljava_lang_String_Ljava_lang_String_, new JValue (doc), new JValue (targetElement), new JValue (native_nodeName), new JValue (native_value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "appendNodeWithValue", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;Ljava/lang/String;Ljava/lang/String;)V"), new JValue (doc), new JValue (targetElement), new JValue (native_nodeName), new JValue (native_value));
			} finally {
				// This method created these references, so it must release them; the Java method
				// has already returned by this point.
				JNIEnv.DeleteLocalRef (native_nodeName);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='appendTagsNode' and count(parameter)=2]"
		[Register ("appendTagsNode", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V", "GetAppendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler")]
		protected virtual unsafe void AppendTagsNode (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement registrationDescription)
		{
			// Lazily resolves the appendTagsNode method ID used by the virtual-call branch.
			if (id_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "appendTagsNode", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V");
			try {

				// Same threshold dispatch as AppendNodeWithValue. No temporaries are created here,
				// so the finally block is empty.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_appendTagsNode_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_, new JValue (doc), new JValue (registrationDescription));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "appendTagsNode", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V"), new JValue (doc), new JValue (registrationDescription));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='getRegistrationType' and count(parameter)=0]"
		[Register ("getRegistrationType", "()Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;", "GetGetRegistrationTypeHandler")]
		public virtual unsafe global::WindowsAzure.Messaging.Registration.RegistrationType GetRegistrationType ()
		{
			// Calls the Java method getRegistrationType, which may differ from the raw field read
			// by MRegistrationType if a Java subclass overrides the getter.
			if (id_getRegistrationType == IntPtr.Zero)
				id_getRegistrationType = JNIEnv.GetMethodID (class_ref, "getRegistrationType", "()Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
			try {

				if (GetType () == ThresholdType)
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (JNIEnv.CallObjectMethod  (Handle, id_getRegistrationType), JniHandleOwnership.TransferLocalRef);
				else
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRegistrationType", "()Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Entry point when Java calls getRegistrationType. It runs the managed method and returns
		/// its result as a local reference for the Java caller.
		/// </summary>
		unsafe static IntPtr n_GetRegistrationType (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetRegistrationType ());
		}

		/// <summary>
		/// Callback delegate and method ID cache for getRegistrationType; the handler below fills
		/// the delegate once.
		/// </summary>
		static Delegate cb_getRegistrationType;
		static IntPtr id_getRegistrationType;
		static Delegate GetGetRegistrationTypeHandler ()
		{
			if (cb_getRegistrationType == null)
				cb_getRegistrationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRegistrationType);
			return cb_getRegistrationType;
		}

		static Delegate cb_getExpirationTime;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the ExpirationTime Register attribute; it builds the Func delegate to
		/// n_GetExpirationTime once and reuses it.
		/// </summary>
		static Delegate GetGetExpirationTimeHandler ()
		{
			if (cb_getExpirationTime == null)
				cb_getExpirationTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExpirationTime);
			return cb_getExpirationTime;
		}

		/// <summary>
		/// Entry point when Java calls getExpirationTime. It reads the managed property and returns
		/// the Date object as a new local reference.
		/// </summary>
		static IntPtr n_GetExpirationTime (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ExpirationTime);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getExpirationTime, used only by the ExpirationTime getter's virtual
		/// branch.
		/// </summary>
		static IntPtr id_getExpirationTime;
		static Delegate cb_getNotificationHubPath;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the NotificationHubPath Register attribute; it caches a delegate to
		/// n_GetNotificationHubPath.
		/// </summary>
		static Delegate GetGetNotificationHubPathHandler ()
		{
			if (cb_getNotificationHubPath == null)
				cb_getNotificationHubPath = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNotificationHubPath);
			return cb_getNotificationHubPath;
		}

		/// <summary>
		/// Entry point when Java calls getNotificationHubPath. It returns the managed string as a
		/// new Java string local reference.
		/// </summary>
		static IntPtr n_GetNotificationHubPath (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NotificationHubPath);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getNotificationHubPath, used only on the virtual branch of
		/// NotificationHubPath.
		/// </summary>
		static IntPtr id_getNotificationHubPath;
		static Delegate cb_getPNSHandle;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the PNSHandle Register attribute; it creates its delegate once.
		/// </summary>
		static Delegate GetGetPNSHandleHandler ()
		{
			if (cb_getPNSHandle == null)
				cb_getPNSHandle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPNSHandle);
			return cb_getPNSHandle;
		}

		/// <summary>
		/// Entry point when Java calls getPNSHandle. It converts the managed property into a new
		/// Java string for the caller.
		/// </summary>
		static IntPtr n_GetPNSHandle (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PNSHandle);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getPNSHandle, filled on the first virtual call.
		/// </summary>
		static IntPtr id_getPNSHandle;
		static Delegate cb_getRegistrationId;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the RegistrationId Register attribute; it creates and caches the
		/// delegate to n_GetRegistrationId.
		/// </summary>
		static Delegate GetGetRegistrationIdHandler ()
		{
			if (cb_getRegistrationId == null)
				cb_getRegistrationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRegistrationId);
			return cb_getRegistrationId;
		}

		/// <summary>
		/// Entry point when Java calls getRegistrationId. It returns the managed value as a new
		/// Java string local reference.
		/// </summary>
		static IntPtr n_GetRegistrationId (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RegistrationId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getRegistrationId, followed by the callback cache for the abstract
		/// SpecificPayloadNodeName.
		/// </summary>
		static IntPtr id_getRegistrationId;
		static Delegate cb_getSpecificPayloadNodeName;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the SpecificPayloadNodeName Register attribute; it wraps
		/// n_GetSpecificPayloadNodeName in a cached delegate.
		/// </summary>
		static Delegate GetGetSpecificPayloadNodeNameHandler ()
		{
			if (cb_getSpecificPayloadNodeName == null)
				cb_getSpecificPayloadNodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSpecificPayloadNodeName);
			return cb_getSpecificPayloadNodeName;
		}

		/// <summary>
		/// Callback delegate for getTags, created once by the handler below.
		/// </summary>
		static Delegate cb_getTags;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the Tags Register attribute; it creates its delegate on first use only.
		/// </summary>
		static Delegate GetGetTagsHandler ()
		{
			if (cb_getTags == null)
				cb_getTags = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTags);
			return cb_getTags;
		}

		/// <summary>
		/// Entry point when Java calls getTags. It converts the managed IList&lt;string&gt; into a
		/// Java list local reference for the caller.
		/// </summary>
		static IntPtr n_GetTags (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaList<string>.ToLocalJniHandle (__this.Tags);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getTags, followed by the callback cache for getURI.
		/// </summary>
		static IntPtr id_getTags;
		static Delegate cb_getURI;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the URI Register attribute; it caches a delegate to n_GetURI.
		/// </summary>
		static Delegate GetGetURIHandler ()
		{
			if (cb_getURI == null)
				cb_getURI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetURI);
			return cb_getURI;
		}

		/// <summary>
		/// Entry point when Java calls getURI. It returns the managed string as a new Java string.
		/// </summary>
		static IntPtr n_GetURI (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.URI);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for getURI, followed by the callback cache for loadCustomXmlData.
		/// </summary>
		static IntPtr id_getURI;
		static Delegate cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='loadCustomXmlData' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Element']]"
		[Register ("loadCustomXmlData", "(Lorg/w3c/dom/Element;)V", "GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler")]
		protected abstract void LoadCustomXmlData (Org.W3c.Dom.IElement payloadNode);

		/// <summary>
		/// Handler named by the LoadCustomXmlData Register attribute. The three-IntPtr Action
		/// matches the env, this and element handles.
		/// </summary>
		static Delegate GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_loadCustomXmlData_Lorg_w3c_dom_Element_ == null)
				cb_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LoadCustomXmlData_Lorg_w3c_dom_Element_);
			return cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Entry point when Java calls loadCustomXmlData. It wraps the element without taking
		/// ownership and passes it to the subclass's override.
		/// </summary>
		unsafe static void n_LoadCustomXmlData_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_payloadNode)
		{
			global::WindowsAzure.Messaging.Registration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.Registration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement __payloadNode = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_payloadNode, JniHandleOwnership.DoNotTransfer);
			__this.LoadCustomXmlData (__payloadNode);
		}

		/// <summary>
		/// Managed view of the Java enum nested in Registration. It has four constants readable as
		/// static properties and values() for the full array.
		/// </summary>
		[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/Registration$RegistrationType", DoNotGenerateAcw=true)]
		public sealed class RegistrationType : Java.Lang.Enum {

			/// <summary>
			/// Static field IDs for the four enum constants, each filled on first access to its
			/// property.
			/// </summary>
			static IntPtr adm_jfieldId;
			static IntPtr baidu_jfieldId;
			static IntPtr gcm_jfieldId;
			static IntPtr unknown_jfieldId;
			/// <summary>
			/// Class handle for the nested enum class, separate from the outer class's
			/// java_class_handle.
			/// </summary>
			internal static IntPtr java_class_handle;

			/// <summary>
			/// Reads the static Java field on every access and wraps the returned enum object,
			/// releasing the local reference; only the field ID is cached.
			/// </summary>
			[Register ("adm")]
			public static global::WindowsAzure.Messaging.Registration.RegistrationType Adm {
				get {
					if (adm_jfieldId == IntPtr.Zero)
						adm_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "adm", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, adm_jfieldId);
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field read as Adm, applied to the constant baidu.
			/// </summary>
			[Register ("baidu")]
			public static global::WindowsAzure.Messaging.Registration.RegistrationType Baidu {
				get {
					if (baidu_jfieldId == IntPtr.Zero)
						baidu_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "baidu", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, baidu_jfieldId);
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field read as Adm, applied to the constant gcm.
			/// </summary>
			[Register ("gcm")]
			public static global::WindowsAzure.Messaging.Registration.RegistrationType Gcm {
				get {
					if (gcm_jfieldId == IntPtr.Zero)
						gcm_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "gcm", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, gcm_jfieldId);
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field read as Adm, applied to the constant unknown.
			/// </summary>
			[Register ("unknown")]
			public static global::WindowsAzure.Messaging.Registration.RegistrationType Unknown {
				get {
					if (unknown_jfieldId == IntPtr.Zero)
						unknown_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "unknown", "Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, unknown_jfieldId);
					return GetObject<global::WindowsAzure.Messaging.Registration.RegistrationType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration.RegistrationType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;", "")]
			public static unsafe global::WindowsAzure.Messaging.Registration.RegistrationType[] Values ()
			{
				// Lazily resolves the static values() method on the enum class and caches the ID
				// in id_values.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/microsoft/windowsazure/messaging/Registration$RegistrationType;");
				try {
					// GetArray turns the returned Java array into a managed RegistrationType array
					// and frees the array's local reference through TransferLocalRef.
					return (global::WindowsAzure.Messaging.Registration.RegistrationType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::WindowsAzure.Messaging.Registration.RegistrationType));
				} finally {
				}
			}

			/// <summary>
			/// Internal, so only binding code wraps existing Java enum objects; C# code cannot
			/// create new constants.
			/// </summary>
			internal RegistrationType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			static IntPtr id_valueOf_Ljava_lang_String_;
			/// <summary>
			/// Finds the nested class by its JNI name, with a dollar sign separating outer and
			/// inner class, and caches the handle in this class's own java_class_handle.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/Registration$RegistrationType", ref java_class_handle);
				}
			}
			static IntPtr id_values;

			/// <summary>
			/// Threshold pair for the enum wrapper, pointing at the nested Java class and the
			/// managed RegistrationType.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override System.Type ThresholdType {
				get { return typeof (RegistrationType); }
			}
		}
	}
}

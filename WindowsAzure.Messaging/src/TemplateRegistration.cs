/*
 * Binds the Java TemplateRegistration class for C# and lets calls run both ways. Managed-to-Java:
 * the BodyTemplate and TemplateName getters and the two overridden DOM methods each look up a Java
 * method ID once, cache it in a static field, and call the Java method on this object's handle.
 * Java-to-managed: each Get…Handler builds and caches a delegate around an n_ method. That method
 * turns the raw JNI pointers back into managed wrappers and calls the matching virtual member, so
 * a C# subclass's override answers Java callers. The Register attributes tie each member to its
 * Java name, signature and handler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace WindowsAzure.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='TemplateRegistration']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/TemplateRegistration", DoNotGenerateAcw=true)]
	public abstract partial class TemplateRegistration : global::WindowsAzure.Messaging.Registration {
		/// <summary>
		/// Storage for the Java class handle; FindClass fills it on the first access to class_ref
		/// and returns the stored handle after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Hides the base class_ref, so method IDs in this class are resolved against
		/// TemplateRegistration rather than its base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/TemplateRegistration", ref java_class_handle);
			}
		}

		/// <summary>
		/// Class used for the non-virtual calls the getters make when the object is a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The getters compare this with GetType(): equal means the object is exactly the bound
		/// type, while any other type means a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (TemplateRegistration); }
		}

		/// <summary>
		/// Only reachable from subclasses; wraps an existing Java object under the given ownership
		/// rule.
		/// </summary>
		protected TemplateRegistration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate built by GetGetBodyTemplateHandler, so one instance serves every Java
		/// call to getBodyTemplate.
		/// </summary>
		static Delegate cb_getBodyTemplate;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='TemplateRegistration']/method[@name='getBodyTemplate' and count(parameter)=0]"
		public virtual unsafe string BodyTemplate {
			[Register ("getBodyTemplate", "()Ljava/lang/String;", "GetGetBodyTemplateHandler")]
			get {
				// Resolved once against class_ref and cached; zero means not yet looked up.
				if (id_getBodyTemplate == IntPtr.Zero)
					id_getBodyTemplate = JNIEnv.GetMethodID (class_ref, "getBodyTemplate", "()Ljava/lang/String;");
				try {
					// For the invoker, whose ThresholdType is its own type, this is a virtual Java
					// call. For a managed subclass, the call is made non-virtually on
					// ThresholdClass, so Java's own getBodyTemplate runs instead of being routed
					// back to the managed override through n_GetBodyTemplate. That branch looks up
					// its method ID on every call rather than caching it.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBodyTemplate), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBodyTemplate", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getBodyTemplate;
		#pragma warning disable 0169
		/// <summary>
		/// The handlers below are named in Register attributes and found by that name rather than
		/// called from C#.
		/// </summary>
		static Delegate GetGetBodyTemplateHandler ()
		{
			// Built on first request only; CreateDelegate wraps n_GetBodyTemplate into the form
			// registered as the Java native method.
			if (cb_getBodyTemplate == null)
				cb_getBodyTemplate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBodyTemplate);
			return cb_getBodyTemplate;
		}

		/// <summary>
		/// Runs when Java calls getBodyTemplate on an object backed by a managed subclass.
		/// native__this is mapped to its managed wrapper without taking ownership of the reference.
		/// </summary>
		static IntPtr n_GetBodyTemplate (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.TemplateRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result goes back to Java as a newly created Java string.
			return JNIEnv.NewString (__this.BodyTemplate);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls to getTemplateName, filled by GetGetTemplateNameHandler.
		/// </summary>
		static Delegate cb_getTemplateName;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='TemplateRegistration']/method[@name='getTemplateName' and count(parameter)=0]"
		public virtual unsafe string TemplateName {
			[Register ("getTemplateName", "()Ljava/lang/String;", "GetGetTemplateNameHandler")]
			get {
				if (id_getTemplateName == IntPtr.Zero)
					id_getTemplateName = JNIEnv.GetMethodID (class_ref, "getTemplateName", "()Ljava/lang/String;");
				try {
					// Same split as BodyTemplate: a virtual call for the exact bound type, and a
					// non-virtual call on ThresholdClass for managed subclasses.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTemplateName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTemplateName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getTemplateName;
		#pragma warning disable 0169
		static Delegate GetGetTemplateNameHandler ()
		{
			if (cb_getTemplateName == null)
				cb_getTemplateName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTemplateName);
			return cb_getTemplateName;
		}

		/// <summary>
		/// Java-to-managed entry for getTemplateName; dispatches to the virtual TemplateName, so a
		/// subclass override supplies the value.
		/// </summary>
		static IntPtr n_GetTemplateName (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.TemplateRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TemplateName);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Delegate and method ID for appendCustomPayload; this class keeps its own pair, separate
		/// from the invoker's cached ID.
		/// </summary>
		static Delegate cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		static IntPtr id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		#pragma warning disable 0169
		static Delegate GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == null)
				cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_);
			return cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Converts the three raw handles to managed wrappers, all with DoNotTransfer so Java keeps
		/// ownership of the references it passed in. It then dispatches virtually to
		/// AppendCustomPayload.
		/// </summary>
		static void n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_doc, IntPtr native_templateRegistrationDescription)
		{
			global::WindowsAzure.Messaging.TemplateRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IDocument doc = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (native_doc, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement templateRegistrationDescription = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_templateRegistrationDescription, JniHandleOwnership.DoNotTransfer);
			__this.AppendCustomPayload (doc, templateRegistrationDescription);
		}

		#pragma warning restore 0169

		/// <summary>
		/// Delegate and method ID for loadCustomXmlData, filled lazily like the others.
		/// </summary>
		static Delegate cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		static IntPtr id_loadCustomXmlData_Lorg_w3c_dom_Element_;
		#pragma warning disable 0169
		static Delegate GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_loadCustomXmlData_Lorg_w3c_dom_Element_ == null)
				cb_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LoadCustomXmlData_Lorg_w3c_dom_Element_);
			return cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Java-to-managed entry for loadCustomXmlData; the payload element is wrapped without
		/// taking ownership and handed to the virtual LoadCustomXmlData.
		/// </summary>
		static void n_LoadCustomXmlData_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_payloadNode)
		{
			global::WindowsAzure.Messaging.TemplateRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.TemplateRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement payloadNode = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_payloadNode, JniHandleOwnership.DoNotTransfer);
			__this.LoadCustomXmlData (payloadNode);
		}

		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='TemplateRegistration']/method[@name='appendCustomPayload' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='org.w3c.dom.Element']]"
		[Register ("appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V", "GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void AppendCustomPayload (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement registrationDescription)
		{
			// Resolved once against this class's class_ref and stored in this class's own static
			// field.
			if (id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V");
			try {
				// Unlike the getters, this always makes a virtual Java call; there is no
				// ThresholdType check.
				JNIEnv.CallVoidMethod  (Handle, id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_, new JValue (doc), new JValue (registrationDescription));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='TemplateRegistration']/method[@name='loadCustomXmlData' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Element']]"
		[Register ("loadCustomXmlData", "(Lorg/w3c/dom/Element;)V", "GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void LoadCustomXmlData (Org.W3c.Dom.IElement payloadNode)
		{
			if (id_loadCustomXmlData_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "loadCustomXmlData", "(Lorg/w3c/dom/Element;)V");
			try {
				// A virtual call with the payload element's Java handle as the only argument; as
				// with AppendCustomPayload, there is no ThresholdType check.
				JNIEnv.CallVoidMethod  (Handle, id_loadCustomXmlData_Lorg_w3c_dom_Element_, new JValue (payloadNode));
			} finally {
			}
		}

	}
}

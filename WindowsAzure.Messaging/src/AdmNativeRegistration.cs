/*
 * Wraps a Java registration object so managed code can call it, and lets Java call back into
 * managed overrides. Outgoing calls look up a Java method ID once, cache it in a static field, and
 * invoke it on Handle through JNIEnv. Incoming calls arrive through the static n_ methods, which
 * the Register attributes link to the handler getters. Each n_ method finds the managed wrapper
 * for the Java this reference and forwards to the managed member. Every ID lookup here goes
 * through class_ref, so the Java class must resolve before any member can be used.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace WindowsAzure.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmNativeRegistration']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/AdmNativeRegistration", DoNotGenerateAcw=true)]
	public partial class AdmNativeRegistration : global::WindowsAzure.Messaging.Registration {
		/// <summary>
		/// Holds the Java class reference for class_ref; new hides the base class's field so this
		/// type keeps its own class handle.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its JNI name, passing java_class_handle by reference so the
		/// result is kept there for later calls.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/AdmNativeRegistration", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType set the boundary the property getter uses: when the
		/// runtime object is a managed subclass, the call goes nonvirtually to this Java class's
		/// method instead of through Java virtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdmNativeRegistration); }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer says whether this wrapper
		/// takes over the passed reference or leaves it with the caller.
		/// </summary>
		protected AdmNativeRegistration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getSpecificPayloadNodeName;
		/// <summary>
		/// Creates the JNI callback delegate on first request and returns the same instance
		/// afterwards; the Register attribute on SpecificPayloadNodeName names this method so the
		/// runtime can bind Java's getSpecificPayloadNodeName to n_GetSpecificPayloadNodeName.
		/// </summary>
		static Delegate GetGetSpecificPayloadNodeNameHandler ()
		{
			if (cb_getSpecificPayloadNodeName == null)
				cb_getSpecificPayloadNodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSpecificPayloadNodeName);
			return cb_getSpecificPayloadNodeName;
		}

		/// <summary>
		/// Runs when Java calls getSpecificPayloadNodeName on an object backed by a managed
		/// subclass. DoNotTransfer leaves the incoming reference with the JNI caller, and NewString
		/// turns the managed result into a new Java string for Java.
		/// </summary>
		static IntPtr n_GetSpecificPayloadNodeName (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.AdmNativeRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.AdmNativeRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SpecificPayloadNodeName);
		}
#pragma warning disable 0169
		static Delegate cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		static IntPtr id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;

		static Delegate GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == null)
				cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_);
			return cb_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Java-to-managed entry for appendCustomPayload: each raw reference is wrapped as its
		/// managed DOM interface without taking ownership, and the managed override receives them
		/// in the same order.
		/// </summary>
		static void n_AppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_doc, IntPtr native_registrationDescription)
		{
			global::WindowsAzure.Messaging.AdmNativeRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.AdmNativeRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IDocument p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IDocument> (native_doc, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement p1 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_registrationDescription, JniHandleOwnership.DoNotTransfer);
			__this.AppendCustomPayload (p0, p1);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		static IntPtr id_loadCustomXmlData_Lorg_w3c_dom_Element_;

		static Delegate GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler ()
		{
			if (cb_loadCustomXmlData_Lorg_w3c_dom_Element_ == null)
				cb_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_LoadCustomXmlData_Lorg_w3c_dom_Element_);
			return cb_loadCustomXmlData_Lorg_w3c_dom_Element_;
		}

		/// <summary>
		/// Java-to-managed entry for loadCustomXmlData; wraps the element reference without taking
		/// ownership and forwards it to the managed override.
		/// </summary>
		static void n_LoadCustomXmlData_Lorg_w3c_dom_Element_ (IntPtr jnienv, IntPtr native__this, IntPtr native_payloadNode)
		{
			global::WindowsAzure.Messaging.AdmNativeRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.AdmNativeRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.W3c.Dom.IElement p0 = global::Java.Lang.Object.GetObject<global::Org.W3c.Dom.IElement> (native_payloadNode, JniHandleOwnership.DoNotTransfer);
			__this.LoadCustomXmlData (p0);
		}
#pragma warning restore 0169

		static IntPtr id_getSpecificPayloadNodeName;
		protected override unsafe string SpecificPayloadNodeName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmNativeRegistration']/method[@name='getSpecificPayloadNodeName' and count(parameter)=0]"
			[Register ("getSpecificPayloadNodeName", "()Ljava/lang/String;", "GetGetSpecificPayloadNodeNameHandler")]
			get {
				// The method ID is looked up once against class_ref and kept in the static field
				// for all later calls.
				if (id_getSpecificPayloadNodeName == IntPtr.Zero)
					id_getSpecificPayloadNodeName = JNIEnv.GetMethodID (class_ref, "getSpecificPayloadNodeName", "()Ljava/lang/String;");
				try {

					// An object of exactly this type gets a normal virtual call. For a managed
					// subclass, a virtual call would reach the subclass's Java override, which
					// calls back into managed code. The nonvirtual call runs this class's Java
					// implementation instead. That branch looks up its method ID on each call.
					// TransferLocalRef lets GetString release the returned local reference after
					// reading the text.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSpecificPayloadNodeName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSpecificPayloadNodeName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmNativeRegistration']/method[@name='appendCustomPayload' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='org.w3c.dom.Element']]"
		[Register ("appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V", "GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void AppendCustomPayload (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement registrationDescription)
		{
			if (id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V");
			try {
				// There is no ThresholdType check here, so the call always goes through Java
				// virtual dispatch. JValue wraps each DOM object's Java handle as a JNI argument,
				// in signature order: Document first, then Element.
				JNIEnv.CallVoidMethod  (Handle, id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_, new JValue (doc), new JValue (registrationDescription));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmNativeRegistration']/method[@name='loadCustomXmlData' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Element']]"
		[Register ("loadCustomXmlData", "(Lorg/w3c/dom/Element;)V", "GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void LoadCustomXmlData (Org.W3c.Dom.IElement payloadNode)
		{
			if (id_loadCustomXmlData_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "loadCustomXmlData", "(Lorg/w3c/dom/Element;)V");
			try {
				// Passes the element's Java handle to loadCustomXmlData through virtual dispatch.
				JNIEnv.CallVoidMethod  (Handle, id_loadCustomXmlData_Lorg_w3c_dom_Element_, new JValue (payloadNode));
			} finally {
			}
		}

	}
}

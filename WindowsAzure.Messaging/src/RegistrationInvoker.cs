/*
 * Gives C# code a concrete object for a Java Registration instance whose exact class has no
 * binding of its own. Each overridden member forwards to the Java method of the same name through
 * JNI. On first use, a member looks up its method ID and keeps it in a static field shared by all
 * instances. Later calls reuse that ID on the wrapped handle, and no managed logic runs in
 * between.
 */
using System;
using Android.Runtime;

namespace WindowsAzure.Messaging {

	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/Registration", DoNotGenerateAcw=true)]
	internal class RegistrationInvoker : Registration {

		/// <summary>
		/// Wraps an existing Java object; transfer tells the wrapper whether it takes over the JNI
		/// reference it is given.
		/// </summary>
		public RegistrationInvoker (System.IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Matches the runtime type of every invoker, so base members that compare GetType() with
		/// ThresholdType treat an invoker as the exact bound type and call Java virtually.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (RegistrationInvoker); }
		}

		static IntPtr id_getSpecificPayloadNodeName;
		protected override unsafe string SpecificPayloadNodeName {
			[Android.Runtime.RegisterAttribute ("getSpecificPayloadNodeName", "()Ljava/lang/String;", "GetGetSpecificPayloadNodeNameHandler")]
			get {
				// Zero marks an unresolved ID; it is looked up once against the class reference
				// and reused after that.
				if (id_getSpecificPayloadNodeName == IntPtr.Zero)
					id_getSpecificPayloadNodeName = JNIEnv.GetMethodID (class_ref, "getSpecificPayloadNodeName", "()Ljava/lang/String;");
				try {
					// A virtual call, so the Java object's own override of
					// getSpecificPayloadNodeName runs; TransferLocalRef hands the returned local
					// reference to GetString, which releases it once the managed string is made.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSpecificPayloadNodeName), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Method IDs for the two overrides below, each resolved lazily on its first call and then
		/// shared by all instances.
		/// </summary>
		static IntPtr id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;

		static IntPtr id_loadCustomXmlData_Lorg_w3c_dom_Element_;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='appendCustomPayload' and count(parameter)=2 and parameter[1][@type='org.w3c.dom.Document'] and parameter[2][@type='org.w3c.dom.Element']]"
		[Register ("appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V", "GetAppendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void AppendCustomPayload (Org.W3c.Dom.IDocument doc, Org.W3c.Dom.IElement registrationDescription)
		{
			if (id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "appendCustomPayload", "(Lorg/w3c/dom/Document;Lorg/w3c/dom/Element;)V");
			try {
				// The DOM objects travel as their Java handles inside JValue arguments; all of the
				// work happens in the Java method.
				JNIEnv.CallVoidMethod  (Handle, id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_, new JValue (doc), new JValue (registrationDescription));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='Registration']/method[@name='loadCustomXmlData' and count(parameter)=1 and parameter[1][@type='org.w3c.dom.Element']]"
		[Register ("loadCustomXmlData", "(Lorg/w3c/dom/Element;)V", "GetLoadCustomXmlData_Lorg_w3c_dom_Element_Handler")]
		protected override unsafe void LoadCustomXmlData (Org.W3c.Dom.IElement payloadNode)
		{
			// Same lazy lookup as above: resolve once, then reuse the cached ID.
			if (id_loadCustomXmlData_Lorg_w3c_dom_Element_ == IntPtr.Zero)
				id_loadCustomXmlData_Lorg_w3c_dom_Element_ = JNIEnv.GetMethodID (class_ref, "loadCustomXmlData", "(Lorg/w3c/dom/Element;)V");
			try {
				JNIEnv.CallVoidMethod  (Handle, id_loadCustomXmlData_Lorg_w3c_dom_Element_, new JValue (payloadNode));
			} finally {
			}
		}

	}
}

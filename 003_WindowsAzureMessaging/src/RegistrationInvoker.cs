using System;
using Android.Runtime;

namespace WindowsAzure.Messaging {

	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/Registration", DoNotGenerateAcw=true)]
	internal class RegistrationInvoker : Registration {

		public RegistrationInvoker (System.IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (RegistrationInvoker); }
		}

		static IntPtr id_getSpecificPayloadNodeName;
		protected override unsafe string SpecificPayloadNodeName {
			[Android.Runtime.RegisterAttribute ("getSpecificPayloadNodeName", "()Ljava/lang/String;", "GetGetSpecificPayloadNodeNameHandler")]
			get {
				if (id_getSpecificPayloadNodeName == IntPtr.Zero)
					id_getSpecificPayloadNodeName = JNIEnv.GetMethodID (class_ref, "getSpecificPayloadNodeName", "()Ljava/lang/String;");
				try {
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSpecificPayloadNodeName), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_appendCustomPayload_Lorg_w3c_dom_Document_Lorg_w3c_dom_Element_;

		static IntPtr id_loadCustomXmlData_Lorg_w3c_dom_Element_;

	}
}

/*
 * Gives a concrete managed type for Java TemplateRegistration objects whose class has no binding,
 * so the abstract wrapper can still be made from a JNI handle. Its ThresholdType equals its own
 * type, sending the inherited getters down their virtual-call path. It supplies
 * SpecificPayloadNodeName by calling the Java getter with a method ID resolved once.
 */
using System;
using Android.Runtime;

namespace WindowsAzure.Messaging {

	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/TemplateRegistration", DoNotGenerateAcw=true)]
	internal class TemplateRegistrationInvoker : TemplateRegistration {

		public TemplateRegistrationInvoker (System.IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (TemplateRegistrationInvoker); }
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

	}
}

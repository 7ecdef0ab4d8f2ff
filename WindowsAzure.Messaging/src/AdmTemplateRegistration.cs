/*
 * Wraps the Java AdmTemplateRegistration for managed code and relies on TemplateRegistration for
 * everything except the payload node name. Managed calls go out through the
 * SpecificPayloadNodeName getter. Java reaches a managed override of that property through
 * GetGetSpecificPayloadNodeNameHandler and n_GetSpecificPayloadNodeName.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace WindowsAzure.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmTemplateRegistration']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/AdmTemplateRegistration", DoNotGenerateAcw=true)]
	public class AdmTemplateRegistration : global::WindowsAzure.Messaging.TemplateRegistration {
		/// <summary>
		/// This type's own class handle, hiding the one declared by TemplateRegistration so lookups
		/// here resolve against this Java class.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/AdmTemplateRegistration", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AdmTemplateRegistration); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides who owns javaReference.
		/// </summary>
		protected AdmTemplateRegistration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getSpecificPayloadNodeName;
		static Delegate GetGetSpecificPayloadNodeNameHandler ()
		{
			if (cb_getSpecificPayloadNodeName == null)
				cb_getSpecificPayloadNodeName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSpecificPayloadNodeName);
			return cb_getSpecificPayloadNodeName;
		}

		/// <summary>
		/// Wraps the Java this reference without taking ownership and returns the managed property
		/// value as a new Java string.
		/// </summary>
		static IntPtr n_GetSpecificPayloadNodeName (IntPtr jnienv, IntPtr native__this)
		{
			global::WindowsAzure.Messaging.AdmTemplateRegistration __this = global::Java.Lang.Object.GetObject<global::WindowsAzure.Messaging.AdmTemplateRegistration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SpecificPayloadNodeName);
		}

		static IntPtr id_getSpecificPayloadNodeName;
		protected override unsafe string SpecificPayloadNodeName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='AdmTemplateRegistration']/method[@name='getSpecificPayloadNodeName' and count(parameter)=0]"
			[Register ("getSpecificPayloadNodeName", "()Ljava/lang/String;", "GetGetSpecificPayloadNodeNameHandler")]
			get {
				if (id_getSpecificPayloadNodeName == IntPtr.Zero)
					id_getSpecificPayloadNodeName = JNIEnv.GetMethodID (class_ref, "getSpecificPayloadNodeName", "()Ljava/lang/String;");
				try {

					// An object of exactly this type gets a cached virtual call. A managed
					// subclass gets a nonvirtual call on ThresholdClass, so Java dispatch does not
					// route back into the subclass's managed override and recurse.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSpecificPayloadNodeName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSpecificPayloadNodeName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}

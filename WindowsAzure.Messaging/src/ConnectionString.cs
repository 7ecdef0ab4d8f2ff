/*
 * Lets C# call the Java class com.microsoft.windowsazure.messaging.ConnectionString through JNI.
 * The class handle and the static method id are looked up on first use and cached in static
 * fields, so later calls skip the lookup. CreateUsingSharedAccessKeyWithListenAccess copies the
 * key into a Java string, calls the Java method with the endpoint URI and turns the Java string it
 * returns into a C# string.
 */
using System;
using Android.Runtime;

namespace WindowsAzure.Messaging {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='ConnectionString']"
	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/ConnectionString", DoNotGenerateAcw=true)]
	public sealed class ConnectionString : global::Java.Lang.Object {

		/// <summary>
		/// Filled by JNIEnv.FindClass on the first read of class_ref and reused after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/microsoft/windowsazure/messaging/ConnectionString", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ConnectionString); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the JNI
		/// reference.
		/// </summary>
		internal ConnectionString (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_createUsingSharedAccessKeyWithListenAccess_Ljava_net_URI_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.microsoft.windowsazure.messaging']/class[@name='ConnectionString']/method[@name='createUsingSharedAccessKeyWithListenAccess' and count(parameter)=2 and parameter[1][@type='java.net.URI'] and parameter[2][@type='java.lang.String']]"
		[Register ("createUsingSharedAccessKeyWithListenAccess", "(Ljava/net/URI;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string CreateUsingSharedAccessKeyWithListenAccess (global::Java.Net.URI endPoint, string keyValue)
		{
			// IntPtr.Zero means the method id has not been looked up yet.
			if (id_createUsingSharedAccessKeyWithListenAccess_Ljava_net_URI_Ljava_lang_String_ == IntPtr.Zero)
				id_createUsingSharedAccessKeyWithListenAccess_Ljava_net_URI_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createUsingSharedAccessKeyWithListenAccess", "(Ljava/net/URI;Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_keyValue = JNIEnv.NewString (keyValue);
			try {
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_createUsingSharedAccessKeyWithListenAccess_Ljava_net_URI_Ljava_lang_String_, new JValue (endPoint), new JValue (native_keyValue)), JniHandleOwnership.TransferLocalRef);
			} finally {
				// The local reference made for the key is freed even if the Java call throws;
				// TransferLocalRef releases the reference to the returned string.
				JNIEnv.DeleteLocalRef (native_keyValue);
			}
		}
	}
}

/*
 * Wraps an existing Java exception of the registered class as a C# exception, built only from a
 * JNI handle and an ownership flag.
 */
using System;
using Android.Runtime;

namespace WindowsAzure.Messaging {

	[global::Android.Runtime.Register ("com/microsoft/windowsazure/messaging/RegistrationGoneException", DoNotGenerateAcw=true)]
	public class RegistrationGoneException : global::Java.Lang.Exception {
		protected RegistrationGoneException (System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

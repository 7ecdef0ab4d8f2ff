/*
 * Tells the Android runtime how to map Java class names in the
 * com/microsoft/windowsazure/messaging package to managed types. RegisterPackages pairs the
 * package prefix with a lookup function. When the runtime needs the managed type for a Java class
 * in that package, it calls the lookup, which builds a name table on first use and resolves the
 * match to a Type.
 */
using System;
using Android.Runtime;

namespace Java.Interop {
	class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{"com/microsoft/windowsazure/messaging"},
				new System.Converter<string, Type>[]{lookup_com_microsoft_windowsazure_messaging_package}
			);
		}

		/// <summary>
		/// Stays null until the first lookup builds it; later lookups reuse it.
		/// </summary>
		static string[] package_com_microsoft_windowsazure_messaging_mappings;

		static Type lookup_com_microsoft_windowsazure_messaging_package (string klass) {
			if (package_com_microsoft_windowsazure_messaging_mappings == null) {
				// Each entry holds the JNI class name and the managed type name, separated by a
				// colon. For example, "com/microsoft/windowsazure/messaging/NotificationHub" is
				// paired with WindowsAzure.Messaging.NotificationHub.
				package_com_microsoft_windowsazure_messaging_mappings = new string[]{
					"com/microsoft/windowsazure/messaging/AdmNativeRegistration:WindowsAzure.Messaging.AdmNativeRegistration",
					"com/microsoft/windowsazure/messaging/AdmTemplateRegistration:WindowsAzure.Messaging.AdmTemplateRegistration",
					"com/microsoft/windowsazure/messaging/BaiduNativeRegistration:WindowsAzure.Messaging.BaiduNativeRegistration",
					"com/microsoft/windowsazure/messaging/BaiduTemplateRegistration:WindowsAzure.Messaging.BaiduTemplateRegistration",
					"com/microsoft/windowsazure/messaging/BuildConfig:WindowsAzure.Messaging.BuildConfig",
					"com/microsoft/windowsazure/messaging/ConnectionString:WindowsAzure.Messaging.ConnectionString",
					"com/microsoft/windowsazure/messaging/GcmNativeRegistration:WindowsAzure.Messaging.GcmNativeRegistration",
					"com/microsoft/windowsazure/messaging/GcmTemplateRegistration:WindowsAzure.Messaging.GcmTemplateRegistration",
					"com/microsoft/windowsazure/messaging/NotificationHub:WindowsAzure.Messaging.NotificationHub",
					"com/microsoft/windowsazure/messaging/NotificationHubException:WindowsAzure.Messaging.NotificationHubException",
					"com/microsoft/windowsazure/messaging/NotificationHubResourceNotFoundException:WindowsAzure.Messaging.NotificationHubResourceNotFoundException",
					"com/microsoft/windowsazure/messaging/NotificationHubUnauthorizedException:WindowsAzure.Messaging.NotificationHubUnauthorizedException",
					"com/microsoft/windowsazure/messaging/PnsSpecificRegistrationFactory:WindowsAzure.Messaging.PnsSpecificRegistrationFactory",
					"com/microsoft/windowsazure/messaging/Registration:WindowsAzure.Messaging.Registration",
					"com/microsoft/windowsazure/messaging/Registration$RegistrationType:WindowsAzure.Messaging.Registration/RegistrationType",
					"com/microsoft/windowsazure/messaging/RegistrationGoneException:WindowsAzure.Messaging.RegistrationGoneException",
					"com/microsoft/windowsazure/messaging/TemplateRegistration:WindowsAzure.Messaging.TemplateRegistration",
				};
			}
			return Lookup (package_com_microsoft_windowsazure_messaging_mappings, klass);
		}

		/// <summary>
		/// Finds the managed type name for javaType in mappings; returns null when there is no
		/// entry, and otherwise loads the type by that name.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			string type = TypeManager.LookupTypeMapping (mappings, javaType);

			if (type == null) {
				return null;
			}

			// Type.GetType with a name that has no assembly qualifier searches the calling
			// assembly and the core library, and returns null if it finds nothing.
			return Type.GetType (type);
		}

	}
}

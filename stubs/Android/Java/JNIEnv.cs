// Stand-in for the JNI runtime of Mono.Android (no Java VM on these machines). Java objects are
// managed objects in a handle table; a Java class "a/b/C$D" is the managed class a.b.C+D found in
// the loaded assemblies or the dlls beside the program (the stand-in jars, e.g. stubs/Push), and
// a call by method ID runs that class's public member of the same name and argument count.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    /// <summary>
    /// Runs Java calls against managed objects instead of a Java VM: JNIEnv keeps handles for
    /// objects in a table, FindClass gives a handle to a managed Type, the ID methods record a
    /// member by name and argument count, and the Call methods find that member by reflection, run
    /// it and turn its result back into a handle. The static constructor sets Java.Lang.Object's
    /// PeerActivator, which builds peers through TypeManager's registered packages, and an
    /// exception thrown by a called method comes back as its registered binding type.
    /// </summary>
    public struct JValue
    {
        public IntPtr Handle;
        public int Int;
        public JValue(IntPtr handle) { Handle = handle; Int = 0; }
        public JValue(int value) { Handle = IntPtr.Zero; Int = value; }
        public JValue(object value) : this(JNIEnv.ToHandle(value)) { }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged, where Mono.Android wraps it so that a managed exception
        /// is passed on to Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class TypeManager
    {
        static readonly List<(string Package, Converter<string, Type> Lookup)> packages = new List<(string, Converter<string, Type>)>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            for (int i = 0; i < packages.Length; i++)
                TypeManager.packages.Add((packages[i], lookups[i]));
        }

        public static string LookupTypeMapping(string[] mappings, string javaType) =>
            mappings.Select(m => m.Split(':')).Where(p => p[0] == javaType).Select(p => p[1].Replace('/', '+')).FirstOrDefault();

        // The managed binding type of a Java class, through the registered packages.
        public static Type GetJavaToManagedType(string javaType) =>
            packages.Where(p => javaType.StartsWith(p.Package + "/")).Select(p => p.Lookup(javaType)).FirstOrDefault(t => t != null);
    }

    // A java.util.List seen from managed code: a copy in each direction.
    public class JavaList
    {
        public static System.Collections.IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
            JNIEnv.GetObject(handle) is System.Collections.IEnumerable items ? new System.Collections.ArrayList(items.Cast<object>().ToList()) : null;

        public static IntPtr ToLocalJniHandle(System.Collections.IList items) => items == null ? IntPtr.Zero : JNIEnv.ToHandle(new System.Collections.ArrayList(items));
    }

    public class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
            JNIEnv.GetObject(handle) is System.Collections.IEnumerable items ? items.Cast<T>().ToList() : null;

        public static IntPtr ToLocalJniHandle(IList<T> items) => items == null ? IntPtr.Zero : JNIEnv.ToHandle(new System.Collections.ArrayList(items.ToList()));
    }

    public static class JNIEnv
    {
        sealed class Member
        {
            public Type Class;
            public string Name;
            public int Arity;
        }

        static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly List<Member> members = new List<Member>();
        static long next = 0x1000;

        static JNIEnv()
        {
            foreach (var registrations in AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Java.Interop.__TypeRegistrations")).Where(t => t != null))
                registrations.GetMethod("RegisterPackages").Invoke(null, null);
            Java.Lang.Object.PeerActivator = (handle, type) =>
            {
                var javaType = GetObject(handle)?.GetType();
                var target = javaType == null ? type : TypeManager.GetJavaToManagedType(javaType.FullName.Replace('.', '/').Replace('+', '$')) ?? type;
                if (target.IsAbstract)
                    target = target.Assembly.GetType(target.FullName + "Invoker") ?? target;
                return Activator.CreateInstance(target, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            };
        }

        sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }

        // The Java object behind a handle.
        public static object GetObject(IntPtr handle)
        {
            lock (objects)
                return handle != IntPtr.Zero && objects.TryGetValue(handle, out var value) ? value : null;
        }

        public static IntPtr ToHandle(object value)
        {
            if (value == null)
                return IntPtr.Zero;
            if (value is Java.Lang.Object peer && peer.Handle != IntPtr.Zero)
                return peer.Handle;
            lock (objects)
            {
                if (value is string || !handles.TryGetValue(value, out var handle))
                {
                    handle = new IntPtr(next++);
                    objects[handle] = value;
                    if (!(value is string))
                        handles[value] = handle;
                }
                return handle;
            }
        }

        public static IntPtr FindClass(string classname)
        {
            var name = classname.Replace('/', '.').Replace('$', '+');
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Select(TryLoad).Select(a => a?.GetType(name)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new Java.Lang.Exception("java.lang.NoClassDefFoundError: " + classname);
            return ToHandle(type);
        }

        static Assembly TryLoad(string path)
        {
            try { return Assembly.LoadFrom(path); } catch (BadImageFormatException) { return null; }
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = FindClass(classname);
            return cachedJniClassHandle;
        }

        static IntPtr GetMember(IntPtr jclass, string name, string sig)
        {
            var arity = 0;
            // Only the name and the argument count, read from the signature, pick the member,
            // where JNI matches the whole signature; e.g. (Ljava/lang/String;[II)V counts the
            // String, the int array and the int, giving 3.
            if (sig.StartsWith("("))
                for (int i = 1; sig[i] != ')'; i++, arity++)
                {
                    while (sig[i] == '[') i++;
                    if (sig[i] == 'L') i = sig.IndexOf(';', i);
                }
            lock (members)
            {
                members.Add(new Member { Class = (Type)GetObject(jclass), Name = name, Arity = arity });
                return new IntPtr(members.Count);
            }
        }

        /// <summary>
        /// Never fails here: only the name and argument count are kept, and an unknown method shows
        /// up at its first call as NoSuchMethodError, where Mono.Android throws from the lookup
        /// itself.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => GetMember(kls, name, signature);
        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string sig) => GetMember(jclass, name, sig);
        public static IntPtr GetFieldID(IntPtr jclass, string name, string sig) => GetMember(jclass, name, sig);
        public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string sig) => GetMember(jclass, name, sig);

        static Member MemberOf(IntPtr id)
        {
            lock (members) return members[(int)id - 1];
        }

        static object Invoke(object target, IntPtr id, JValue[] args)
        {
            var member = MemberOf(id);
            var type = target?.GetType() ?? member.Class;
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodBase method = member.Name == "<init>"
                ? member.Class.GetConstructors().First(c => c.GetParameters().Length == args.Length)
                : type.GetMethods(flags).FirstOrDefault(m => m.Name == member.Name && m.GetParameters().Length == member.Arity)
                    ?? throw new Java.Lang.Exception("java.lang.NoSuchMethodError: " + member.Name);
            try
            {
                var arguments = Arguments(method.GetParameters(), args);
                return method is ConstructorInfo ctor ? ctor.Invoke(arguments) : method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw Throwable(e.InnerException);
            }
        }

        // A Java exception thrown by the stand-in jar surfaces as its managed binding type.
        static System.Exception Throwable(System.Exception thrown)
        {
            var binding = TypeManager.GetJavaToManagedType(thrown.GetType().FullName.Replace('.', '/'));
            if (binding == null)
                return thrown;
            return (System.Exception)Java.Lang.Object.GetPeer(ToHandle(thrown), binding);
        }

        static object[] Arguments(ParameterInfo[] parameters, JValue[] args) =>
            parameters.Select((p, i) => p.ParameterType == typeof(int) ? args[i].Int : Convert(GetObject(args[i].Handle), p.ParameterType)).ToArray();

        static object Convert(object value, Type type)
        {
            if (value is object[] array && type.IsArray && !type.IsInstanceOfType(value))
            {
                var converted = Array.CreateInstance(type.GetElementType(), array.Length);
                Array.Copy(array, converted, array.Length);
                return converted;
            }
            return value;
        }

        public static IntPtr NewObject(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => ToHandle(Invoke(null, jmethod, parms));

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => ToHandle(Invoke(GetObject(jobject), jmethod, parms));
        /// <summary>
        /// The class argument is ignored and the method is found on the target's runtime type, so
        /// an override runs; JNI's nonvirtual calls run the named class's own method.
        /// </summary>
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallObjectMethod(jobject, jmethod, parms);
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => ToHandle(Invoke(null, jmethod, parms));
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => Invoke(GetObject(jobject), jmethod, parms);
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallVoidMethod(jobject, jmethod, parms);
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (int)Invoke(GetObject(jobject), jmethod, parms);
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallIntMethod(jobject, jmethod, parms);
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (bool)Invoke(GetObject(jobject), jmethod, parms);
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallBooleanMethod(jobject, jmethod, parms);
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => Invoke(null, jmethod, parms);

        static FieldInfo Field(IntPtr jfieldID, bool isStatic)
        {
            var member = MemberOf(jfieldID);
            return member.Class.GetField(member.Name, BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance));
        }

        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => ToHandle(Field(jfieldID, false).GetValue(GetObject(jobject)));
        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => ToHandle(Field(jfieldID, true).GetValue(null));
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val)
        {
            var field = Field(jfieldID, false);
            field.SetValue(GetObject(jobject), Convert(GetObject(val), field.FieldType));
        }

        public static IntPtr NewString(string text) => ToHandle(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = GetObject(value)?.ToString();
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteLocalRef(value);
            return text;
        }

        public static IntPtr NewArray(string[] array) => array == null ? IntPtr.Zero : ToHandle(array.Cast<object>().ToArray());

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (!(GetObject(array_ptr) is Array source))
                return null;
            var result = Array.CreateInstance(element_type, source.Length);
            for (int i = 0; i < source.Length; i++)
                result.SetValue(element_type == typeof(string) ? source.GetValue(i)?.ToString() : source.GetValue(i), i);
            return result;
        }

        public static void CopyArray(string[] src, IntPtr dest)
        {
            if (GetObject(dest) is Array target)
                Array.Copy(src, target, Math.Min(src.Length, target.Length));
        }

        public static void CopyArray(IntPtr src, string[] dest)
        {
            if (GetObject(src) is Array source)
                for (int i = 0; i < Math.Min(source.Length, dest.Length); i++)
                    dest[i] = source.GetValue(i)?.ToString();
        }

        public static IntPtr ToLocalJniHandle(Java.Lang.Object value) => value?.Handle ?? IntPtr.Zero;

        /// <summary>
        /// Only string handles are dropped; other objects stay in the table and keep their handle,
        /// while JNI frees any local reference.
        /// </summary>
        public static void DeleteLocalRef(IntPtr jobject)
        {
            lock (objects)
                if (objects.TryGetValue(jobject, out var value) && value is string)
                    objects.Remove(jobject);
        }
    }
}

namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message) { }

        public Exception(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(Android.Runtime.JNIEnv.GetObject(handle)?.ToString())
        {
            Handle = handle;
            Object.AddPeer(handle, this);
        }

        public IntPtr Handle { get; }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
    }

    public class Enum : Object
    {
        public Enum(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public override string ToString() => Android.Runtime.JNIEnv.GetObject(Handle)?.ToString();
    }
}

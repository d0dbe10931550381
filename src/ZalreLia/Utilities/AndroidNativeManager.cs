/*
 * Forwards calls from C# to Java classes on Android through a single registered subclass instance.
 * A subclass provides the real invocation by overriding the abstract call, get and set methods,
 * and registers itself with SetInstance. The public static wrappers then forward to that stored
 * instance. Every wrapper except IsAppInPinnedMode catches any exception, logs it through Unity
 * and returns a fallback value: default, null or an empty string. SetInstance must therefore run
 * first; until then the stored instance is null, so the wrappers log a null-reference exception
 * and IsAppInPinnedMode throws one.
 */
using UnityEngine;

namespace ZalreLia.Utilities
{
    /// <summary>
    /// Manages android native operations. 
    /// The platform specific implementation is registered with SetInstance(AndroidNativeManager instance). 
    /// Call any platform specific implementation using CallStatic(string className, string methodName, params object[] parameters) 
    /// </summary>
    public abstract class AndroidNativeManager
    {

        internal const string CLASS_DEVICE_UTILITIES = "com.seldetro.plugins.utilities.DeviceUtility";
        internal const string CLASS_UTIL = "com.seldetro.plugins.utilities.Util";
        internal const string CLASS_SECURITY = "com.seldetro.security.SecurityUtil";
        internal const string CLASS_NETWORK_UTIL = "com.seldetro.plugins.utilities.NetworkUtil";
        /// <summary>
        /// CLASS_UTIL and CLASS_SELDETRO_UTIL hold the same Java class name, so either constant
        /// reaches the same class.
        /// </summary>
        internal const string CLASS_SELDETRO_UTIL = "com.seldetro.plugins.utilities.Util";
        internal const string CLASS_ANDROID_DIALOG_UTIL = "com.seldetro.plugins.utilities.AndroidDialogUtil"; 

        internal const string METHOD_ANDROID_LOG = "printLog";
        /// <summary>
        /// The one shared implementation, written only by SetInstance and read by every static
        /// wrapper without any locking.
        /// </summary>
        private static AndroidNativeManager _instance;


        /// <summary>
        /// Overwrites any instance registered before. Passing null makes later wrapper calls fail
        /// with a logged exception.
        /// </summary>
        protected static void SetInstance(AndroidNativeManager instance)
        {
            _instance = instance; 
        }

        /// <summary>
        /// className is a fully qualified Java class name such as CLASS_UTIL, and parameters are
        /// passed through unchanged from the public wrappers.
        /// </summary>
        protected abstract void CallStaticMethod(string className, string methodName, object[] parameters);

        protected abstract ReturnType CallStaticMethod<ReturnType>(string className, string methodName, object[] parameters);

        /// <summary>
        /// These instance-call variants receive a class name rather than an object, so the subclass
        /// decides which object receives the call.
        /// </summary>
        protected abstract void CallMethod(string className, string methodName, object[] parameters);

        protected abstract ReturnType CallMethod<ReturnType>(string className, string methodName, object[] parameters);

        /// <summary>
        /// Returns the field value as a plain object; GetContextForAndroid relies on this to fetch
        /// the current activity.
        /// </summary>
        protected abstract object GetAndroidJavaObjectStatic(string className, string variableName);
        protected abstract void SetAndroidVariableStatic<Type>(string className, string variableName, Type value);


        /// <summary>
        /// Method used to return a value from Android static method
        /// </summary>
        public static ReturnType CallStatic<ReturnType>(string className, string methodName, params object[] parameters)
        {
            try
            {
                // Any failure is logged and swallowed, and the caller then gets
                // default(ReturnType): 0 for int, false for bool, null for string.
                return _instance.CallStaticMethod<ReturnType>(className, methodName, parameters);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

            return default(ReturnType);
        }

        /// <summary>
        /// Method used to call android static functions.
        /// Does nothing in the editor.
        /// </summary>
        public static void CallStatic(string className, string methodName, params object[] parameters)
        {
            // Only this void overload skips the call in the editor; the generic overload and the
            // other wrappers still attempt it there.
            if (Application.isEditor)
                return;

            try
            {
                _instance.CallStaticMethod(className, methodName, parameters);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        public static object GetAndroidJavaObject_Static(string className, string variableName)
        {
            try
            {
                return _instance.GetAndroidJavaObjectStatic(className, variableName);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

            // Null signals failure, so callers such as GetContextForAndroid can pass null onward
            // without noticing.
            return null;
        }

        public static void SetAndroidVariable_Static<Type>(string className, string variableName, Type value)
        {
            try
            {
                _instance.SetAndroidVariableStatic<Type>(className, variableName, value);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Prints logs in Android
        /// </summary>
        public static void NativeLog(string message)
        {
            try
            {
                // The first argument is the log tag and the second is the message text.
                _instance.CallStaticMethod(CLASS_UTIL, METHOD_ANDROID_LOG, new object[] { "IxreVia", message });
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Sets option to print logs
        /// </summary>
        public static void SetNativeLogs(bool value)
        {
            try
            {
                _instance.CallStaticMethod(CLASS_UTIL, "setDebugFlag", new object[] { value });
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Gets app specific data directory.
        /// </summary>
        public static string GetAppDataDir()
        {
            try
            {
                // The current activity is passed as the context argument; if fetching it failed,
                // null is passed along instead.
                return _instance.CallStaticMethod<string>(CLASS_UTIL, "getAppDataDir", new object[] { GetContextForAndroid() });
            }
            catch
                (System.Exception e)
            {
                Debug.Log("This Exception is not harmfull, Please Ignore");
                Debug.LogException(e);
            }

            // An empty string signals failure, so callers should check for it before building
            // paths.
            return string.Empty;
        }

        /// <summary>
        /// Gets external media storage path.
        /// </summary>
        public static string GetExternalStoragePath()
        {
            try
            {
                return _instance.CallStaticMethod<string>(CLASS_UTIL, "getExternalStoragePath", new object[] { GetContextForAndroid() });
            }
            catch
                (System.Exception e)
            {
                Debug.LogException(e);
            }

            // As with GetAppDataDir, an empty string rather than null marks a failed lookup.
            return string.Empty;
        }

        /// <summary>
        /// Returns context for Android
        /// </summary>
        public static object GetContextForAndroid()
        {
            return GetAndroidJavaObject_Static("com.unity3d.player.UnityPlayer", "currentActivity");
        }

        public static bool IsAppInPinnedMode()
        {
            // This wrapper has no try/catch, so an unset instance or a failing call throws to the
            // caller. It also goes through CallMethod rather than CallStaticMethod.
            return _instance.CallMethod<bool>(CLASS_UTIL, "isAppInPinnedMode", new object[] { GetContextForAndroid() });
        }
    }
}

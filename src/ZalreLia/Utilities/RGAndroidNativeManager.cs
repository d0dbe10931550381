/*
 * Implements AndroidNativeManager's call hooks with Unity's Java bridge. Initilize creates one
 * instance on its first call and hands it to SetInstance. Each override forwards a class name, a
 * member name and the arguments, using AndroidJavaClass for statics and a new AndroidJavaObject
 * for instance calls.
 */
using UnityEngine;

namespace ZalreLia.Utilities
{
	public class RGAndroidNativeManager : AndroidNativeManager
	{
		private static RGAndroidNativeManager m_Instance;

		public static void Initilize()
		{
			if (m_Instance == null)
			{
				m_Instance = new RGAndroidNativeManager();
				SetInstance(m_Instance);
			}
		}

		protected override void CallStaticMethod(string className, string methodName, object[] parameters)
		{
			// The Java class is looked up anew on every call.
			new AndroidJavaClass(className).CallStatic(methodName, parameters);
		}

		protected override ReturnType CallStaticMethod<ReturnType>(string className, string methodName, object[] parameters)
		{
			return new AndroidJavaClass(className).CallStatic<ReturnType>(methodName, parameters);
		}

		protected override void CallMethod(string className, string methodName, object[] parameters)
		{
			// AndroidJavaObject(className) runs the class's no-argument constructor, so each call
			// runs on a freshly created Java object, not on an existing one.
			new AndroidJavaObject(className).Call(methodName, parameters);
		}

		protected override ReturnType CallMethod<ReturnType>(string className, string methodName, object[] parameters)
		{
			return new AndroidJavaObject(className).Call<ReturnType>(methodName, parameters);
		}

		protected override object GetAndroidJavaObjectStatic(string className, string variableName)
		{
			// The static field is read as an AndroidJavaObject and returned typed as object.
			return new AndroidJavaClass(className).GetStatic<AndroidJavaObject>(variableName);
		}

		protected override void SetAndroidVariableStatic<Type>(string className, string variableName, Type value)
		{
			new AndroidJavaClass(className).SetStatic<Type>(variableName, value);
		}
	}
}

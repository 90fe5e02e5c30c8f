// Stands in for Unity's bridge to Android (4.6). The Android activity and the ad service behind it are not rebuilt:
// the activity prints each call it is asked, with its arguments, and does nothing more.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public FieldType GetStatic<FieldType> (string fieldName) { return (FieldType)(object)new AndroidJavaObject (); }
		public void Call (string methodName, params object[] args) { Console.WriteLine (string.Join (" ", new object[] { "android:", methodName }.Concat (args))); }
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
	}
}

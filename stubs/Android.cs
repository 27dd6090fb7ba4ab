// Plain stand-in for Unity's Android bridge. There is no Java side here: each call is written to the log,
// and a call that needs an answer throws, so the scripts' own fallbacks apply.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> log = new List<string>();

		public void CallStatic(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			log.Add(call);
			Console.WriteLine("[android] " + call);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw new InvalidOperationException("No Java side answers " + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}

// Stand-in for the Unity engine's Android bridge. No Java runs here: a class or object stands for
// its name, GetStatic gives an object standing for that field, and Call logs the class, the method
// and the arguments. The ad service that the calls would reach is not rebuilt.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : "");
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android call " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => "" + a)) + ")");
		}

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

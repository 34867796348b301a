// Stand-in of the Boo runtime that Unity ships (Boo.Lang.Runtime.RuntimeServices: the operations decompiled UnityScript calls). Not the library.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's + with a string operand joins the operands' text.
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
	}
}

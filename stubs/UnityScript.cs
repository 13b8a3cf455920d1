// A plain stand-in for the UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang): the two
// members that src/ calls on values it reads untyped.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator (object lhs, object rhs)
		{
			return Equals (lhs, rhs);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Reads the named property of the object.
		public static object GetProperty (object target, string name)
		{
			return target.GetType ().GetProperty (name).GetValue (target);
		}
	}
}

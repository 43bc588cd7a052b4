// Stands in for the Unity engine's script runtime: the Boo and UnityScript helpers that decompiled scripts call, and AOT.
using System;
using System.Collections;

namespace Boo.Lang {
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static string op_Addition(object lhs, string rhs) => lhs + rhs;

		/// <summary>Engine objects compare as the engine does (a destroyed one equals null); numbers by value across types.</summary>
		public static bool EqualityOperator(object lhs, object rhs) {
			if (lhs == rhs) return true;
			if ((lhs ?? rhs) is UnityEngine.Object && (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object))
				return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			if (lhs == null || rhs == null) return false;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}
		static bool IsNumber(object o) => o is IConvertible c && c.GetTypeCode() is >= TypeCode.Char and <= TypeCode.Decimal;

		public static object Coerce(object value, Type toType) => value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
	}
}

namespace UnityScript.Lang {
	public static class UnityRuntimeServices {
		public static IEnumerator GetEnumerator(object obj) => obj as IEnumerator ?? (obj as IEnumerable)?.GetEnumerator() ?? new object[0].GetEnumerator();
		/// <summary>Writes an element changed during iteration back; the collections here hold references, so nothing to do.</summary>
		public static void Update(IEnumerator e, object newValue) { }
		public static Type GetTypeOf(object o) => o?.GetType();
	}
}

namespace AOT {
	/// <summary>Gives the namespace a type so that `using AOT;` compiles.</summary>
	internal class AotPlaceholder { }
}

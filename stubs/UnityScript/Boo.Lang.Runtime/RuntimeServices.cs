// Stand-in for the UnityScript/Boo runtime, written for this project.
// Boo.Lang.Runtime.RuntimeServices: the two helpers the UnityScript compiler
// emitted into the decompiled scripts. (The namespace Boo.Lang, which several
// scripts import, exists through this nested namespace; they use no type of it.)
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's `==` on operands typed as Object (or boxed values).
		// Null-safe; numbers of different boxed types compare by value (1 == 1f);
		// a user-defined operator == of either operand's type is honoured
		// (e.g. Vector3's approximate ==, a destroyed UnityEngine.Object == null);
		// otherwise Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
			{
				return true;
			}
			if (lhs != null && rhs != null)
			{
				TypeCode lhsCode = Type.GetTypeCode(lhs.GetType());
				TypeCode rhsCode = Type.GetTypeCode(rhs.GetType());
				if (IsNumeric(lhsCode) && IsNumeric(rhsCode))
				{
					return NumericEquals(lhs, lhsCode, rhs, rhsCode);
				}
			}
			object result = InvokeEqualityOperator(lhs, rhs);
			if (result is bool)
			{
				return (bool)result;
			}
			if (lhs == null)
			{
				return rhs.Equals(null);
			}
			return lhs.Equals(rhs);
		}

		// UnityScript's string `+`: concatenation, null reads as empty.
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		private static bool IsNumeric(TypeCode code)
		{
			switch (code)
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		private static bool IsFloating(TypeCode code)
		{
			return code == TypeCode.Single || code == TypeCode.Double;
		}

		private static bool NumericEquals(object lhs, TypeCode lhsCode, object rhs, TypeCode rhsCode)
		{
			if (IsFloating(lhsCode) || IsFloating(rhsCode))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			// Integers and decimals: decimal holds every integer type exactly.
			return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
		}

		private static object InvokeEqualityOperator(object lhs, object rhs)
		{
			MethodInfo op = null;
			if (lhs != null)
			{
				op = FindEqualityOperator(lhs.GetType(), lhs, rhs);
			}
			if (op == null && rhs != null)
			{
				op = FindEqualityOperator(rhs.GetType(), lhs, rhs);
			}
			if (op == null)
			{
				return null;
			}
			return op.Invoke(null, new object[] { lhs, rhs });
		}

		private static MethodInfo FindEqualityOperator(Type type, object lhs, object rhs)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy))
			{
				if (method.Name != "op_Equality" || method.ReturnType != typeof(bool))
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 2 && Accepts(parameters[0].ParameterType, lhs) && Accepts(parameters[1].ParameterType, rhs))
				{
					return method;
				}
			}
			return null;
		}

		private static bool Accepts(Type parameterType, object value)
		{
			if (value == null)
			{
				return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
			}
			return parameterType.IsInstanceOfType(value);
		}
	}
}

// Stand-in for the script runtime that Unity ships beside the engine for UnityScript and Boo code:
// UnityScript.Lang.Array (a growable list), its helpers, Boo.Lang.Hash, ICallable and RuntimeServices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		internal readonly List<object> items = new List<object>();

		public Array() { }

		public Array(params object[] values) { items.AddRange(values); }

		public int length { get { return items.Count; } }

		/// <summary>Setting past the end grows the array, as UnityScript's Array does.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Add(object value) { items.Add(value); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public void Clear() { items.Clear(); }

		public IEnumerator GetEnumerator() { return new ArrayEnumerator(this); }
	}

	/// <summary>Walks an Array by index, so that the current element can be replaced while walking.</summary>
	internal class ArrayEnumerator : IEnumerator
	{
		internal readonly Array array;
		internal int index = -1;
		public ArrayEnumerator(Array array) { this.array = array; }
		public object Current { get { return array[index]; } }
		public bool MoveNext() { return ++index < array.length; }
		public void Reset() { index = -1; }
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) { return array.Length; }
		public static int get_length(string text) { return text.Length; }
	}
}

public static class UnityBuiltins
{
	public static int parseInt(string value)
	{
		return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int) parseFloat(value);
	}

	public static float parseFloat(string value)
	{
		return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;
	}
}

public static class UnityRuntimeServices
{
	public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable) collection).GetEnumerator(); }

	/// <summary>Puts a new value in place of the enumerator's current element.</summary>
	public static void Update(IEnumerator enumerator, object newValue)
	{
		if (enumerator is UnityScript.Lang.ArrayEnumerator e) e.array[e.index] = newValue;
	}
}

namespace Boo.Lang
{
	public class Hash : Hashtable { }

	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object lhs, object rhs) { return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture); }

		/// <summary>Equality as the dynamic languages see it: numbers by value, whatever their type.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs || Equals(lhs, rhs) || Equals(rhs, lhs);
			if (lhs is IConvertible && rhs is IConvertible && IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o) { return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal; }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible) return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
	}
}

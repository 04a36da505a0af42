// Stand-in for the script runtime that Unity ships beside the engine for UnityScript and Boo code:
// UnityScript.Lang.Array (a growable list), its parseInt/parseFloat, Boo.Lang.Hash and ICallable.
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

	/// <summary>Walks an Array by index, so that the array may grow while walking.</summary>
	internal class ArrayEnumerator : IEnumerator
	{
		internal readonly Array array;
		internal int index = -1;
		public ArrayEnumerator(Array array) { this.array = array; }
		public object Current { get { return array[index]; } }
		public bool MoveNext() { return ++index < array.length; }
		public void Reset() { index = -1; }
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

namespace Boo.Lang
{
	public class Hash : Hashtable { }

	public interface ICallable
	{
		object Call(object[] args);
	}
}


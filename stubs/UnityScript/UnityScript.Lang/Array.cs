// Stand-in for the UnityScript/Boo runtime, written for this project.
// UnityScript.Lang.Array: UnityScript's growable JavaScript-style array.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		// Reading past the end is an error; writing past the end grows the
		// array with nulls, as in JavaScript.
		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index)
				{
					InnerList.Add(null);
				}
				InnerList[index] = value;
			}
		}

		// Appends value; returns the new length.
		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		// JavaScript splice: removes howMany elements at index (a negative index
		// counts from the end; both are clamped to the array), inserts items
		// there, and returns the removed elements as a new Array.
		public Array Splice(int index, int howMany, params object[] items)
		{
			int count = InnerList.Count;
			int start = index < 0 ? System.Math.Max(count + index, 0) : System.Math.Min(index, count);
			int remove = System.Math.Min(System.Math.Max(howMany, 0), count - start);
			Array removed = new Array();
			removed.InnerList.AddRange(InnerList.GetRange(start, remove));
			InnerList.RemoveRange(start, remove);
			if (items != null && items.Length > 0)
			{
				InnerList.InsertRange(start, items);
			}
			return removed;
		}

		// JavaScript concat: a new Array holding this array's elements, then the
		// collection's, then each further argument's (a collection adds its
		// elements, anything else is added itself). This array is unchanged.
		public Array concat(ICollection value, params object[] items)
		{
			Array result = new Array();
			result.InnerList.AddRange(InnerList);
			if (value != null)
			{
				result.InnerList.AddRange(value);
			}
			if (items != null)
			{
				foreach (object item in items)
				{
					ICollection collection = item as ICollection;
					if (collection != null)
					{
						result.InnerList.AddRange(collection);
					}
					else
					{
						result.InnerList.Add(item);
					}
				}
			}
			return result;
		}

		// Null elements are allowed (CollectionBase rejects them by default).
		protected override void OnValidate(object value)
		{
		}
	}
}

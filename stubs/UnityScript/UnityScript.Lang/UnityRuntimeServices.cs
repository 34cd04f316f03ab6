// Stand-in for the UnityScript/Boo runtime, written for this project.
// UnityScript.Lang.UnityRuntimeServices: the enumeration helpers that UnityScript
// compiles a `for (x in collection)` loop into:
//     IEnumerator e = UnityRuntimeServices.GetEnumerator(collection);
//     while (e.MoveNext()) { object current = e.Current; ...; UnityRuntimeServices.Update(e, current); ... }
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// The enumerator of obj: for a list, one that Update can write back
		// through; for any other IEnumerable its own; an IEnumerator is used
		// as it is; null or anything else gives an empty enumerator.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
			{
				return new object[0].GetEnumerator();
			}
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
			{
				return enumerator;
			}
			IList list = obj as IList;
			if (list != null && !list.IsReadOnly)
			{
				return new ListUpdateableEnumerator(list);
			}
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
			{
				return enumerable.GetEnumerator();
			}
			return new object[0].GetEnumerator();
		}

		// Called after the loop variable was (re)assigned: writes newValue back
		// into the current element when the enumerator walks a list; for any
		// other enumerator (a Transform's children, say) there is nothing to write.
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListUpdateableEnumerator updateable = enumerator as ListUpdateableEnumerator;
			if (updateable != null)
			{
				updateable.Update(newValue);
			}
		}

		private sealed class ListUpdateableEnumerator : IEnumerator
		{
			private readonly IList list;
			private int index = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[index]; }
			}

			public bool MoveNext()
			{
				index++;
				return index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Update(object newValue)
			{
				if (index >= 0 && index < list.Count && !ReferenceEquals(list[index], newValue))
				{
					list[index] = newValue;
				}
			}
		}
	}
}

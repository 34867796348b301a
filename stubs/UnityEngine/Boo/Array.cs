// Stand-in of the UnityScript library that Unity ships (UnityScript.Lang.Array: UnityScript's growable array of objects). Not the library.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		Array(System.Array values)
		{
			foreach (object v in values) items.Add(v);
		}

		public object this[int index]
		{
			get { return items[index]; }
		}

		public static implicit operator Array(System.Array values) { return values == null ? null : new Array(values); }
	}
}

// Stand-in for the UnityScript runtime pieces that the game's converted scripts call (not the real runtime).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>A growable list of any values.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array(params object[] values) { items.AddRange(values); }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { while (items.Count <= index) items.Add(null); items[index] = value; } }
		public void Add(params object[] values) { items.AddRange(values); }
		public void RemoveAt(int index) { items.RemoveAt(index); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

public static class UnityBuiltins
{
	public static float parseFloat(string value) { return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN; }
	public static int parseInt(string value) { return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0; }
}

// Stand-in for the UnityScript runtime that the converted scripts call: Boo.Lang.Runtime's
// RuntimeServices and UnityScript.Lang's UnityBuiltins and Array.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (toType == typeof(string))
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}
	}

	/// <summary>UnityScript's dynamic array.</summary>
	public class Array
	{
		private readonly List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
		}

		/// <summary>
		/// Elements can only be read here, unlike UnityScript's Array, whose indexer can also
		/// assign them.
		/// </summary>
		public object this[int index]
		{
			get { return items[index]; }
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public override string ToString()
		{
			return string.Join(",", items);
		}
	}
}

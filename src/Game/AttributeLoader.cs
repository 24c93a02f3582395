/*
 * Builds an array with one attribute of the given type for each enum member, in the order
 * Enum.GetValues returns them, so that callers can index it by a member's integer value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuickEscaper2.Game
{
	/// <summary>
	/// 属性を読み込む
	/// </summary>
	internal static class AttributeLoader
	{
		public static TAtt[] LoadAllFromEnum<TEnum, TAtt>() where TEnum : struct where TAtt : Attribute
		{
			var list = new List<TAtt>();
			var ary = EnumHelper<TEnum>.GetValues();
			foreach (var e in ary)
			{
				var field = typeof(TEnum).GetField(e.ToString());
				var att = Attribute.GetCustomAttribute(field, typeof(TAtt));
				// A member without the attribute adds null, so the array still has one slot for
				// each member.
				list.Add((TAtt)att);
			}

			return list.ToArray();
		}
	}
}

/*
 * Typed wrappers over Enum.GetValues and Enum.Parse for one enum type; Parse throws when the text
 * names no member.
 */
using System;

namespace QuickEscaper2.Game
{
	/// <summary>
	/// 列挙型補助クラス
	/// </summary>
	internal static class EnumHelper<TEnum> where TEnum : struct
	{
		public static TEnum[] GetValues()
		{
			return (TEnum[])Enum.GetValues(typeof(TEnum));
		}

		public static TEnum Parse(string text)
		{
			return (TEnum)Enum.Parse(typeof(TEnum), text);
		}
	}
}

/*
 * Lets a BitmapResource value fetch its attribute with extension-method syntax.
 */
namespace QuickEscaper2.Game.Resource
{
	internal static class BitmapResourceEx
	{
		public static BitmapResourceAttribute GetAtt(this BitmapResource e) { return BitmapResourceAttribute.GetAtt(e); }
	}
}

/*
 * Shared geometry for map objects: size comes from the sprite's frame size, and the body rect from
 * the point and that size.
 */
using SharpDX;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.State {
	internal static class MapObjectStateEx {
		public static Size2F GetSize(this IMapObjectState ex) {
			return ex.Sprite.GetAtt().FrameSize;
		}
		public static RectangleF GetBodyRect(this IMapObjectState ex) {
			return new RectangleF(ex.Point.X, ex.Point.Y, ex.Size.Width, ex.Size.Height);
		}
		public static void SetPoint(this IMapObjectState ex, float offsetX, float offsetY = 0, Direction direction = Direction.Right) {
			// Stands the object on the map bottom line. For example, with a bottom line of 300, a
			// height of 20 and an offset of 0, posY is 280, and a positive offsetY raises the
			// object further.
			float posY = Program.MapBottomLine - ex.Height - offsetY;
			ex.Point     = new Vector2(offsetX, posY);
			ex.Direction = direction;
		}
	}
}

/*
 * Draws a character only when it is not hidden. Its weapon is drawn first and the body over it,
 * and invincible characters are drawn through a white mask instead of the plain sprite.
 */
using SharpDX;

using QuickEscaper2.Game.GUI;

namespace QuickEscaper2.Game.State {
	internal static class CharacterStateEx {
		public static void Render(this ICharacterState ex, DisplayRenderer dr, float offsetX, float offsetY) {
			if(!ex.IsHide) {
				ex.Weapon.Render(dr, offsetX, offsetY);

				if(!ex.IsInvincible) {
					dr.DrawImage(ex.Sprite, ex.Direction, ex.Point.X + offsetX, ex.Point.Y + offsetY);
				}
				else {
					dr.DrawImageMask(ex.Sprite, Color.White, ex.Direction, ex.Point.X + offsetX, ex.Point.Y + offsetY);
				}
			}
		}
	}
}

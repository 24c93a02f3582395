/*
 * Player bullets start at the player's point and direction. Each update moves them six units times
 * the direction's integer along X, and they are removed once they leave the map horizontally.
 */
using System.Collections.Generic;
using SharpDX;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.State {
	internal sealed class PlayerShotState : IMapObjectState {
		public PlayerShotState(PlayerState player) {
			this.Direction = player.Direction;
			this.Point     = player.Point;
		}

		/// <summary>
		/// EnemyState.HitObject also removes bullets from this list when they strike an enemy.
		/// </summary>
		public static readonly List<PlayerShotState> List = new List<PlayerShotState>();
		
		public BitmapResource Sprite    { get { return BitmapResource.PlayerShot; } }
		public Direction      Direction { get; set; }
		public Size2F         Size      { get { return this.GetSize(); } }
		public RectangleF     BodyRect  { get { return this.GetBodyRect(); } }
		public Vector2        Point     { get; set; }
		public float          X         { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public float          Y         { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public float          Width     { get { return Size.Width;  } }
		public float          Height    { get { return Size.Height; } }

		public void Updata() {
			// minX is minus the sprite width, so a bullet is dropped only after it is fully past
			// the left edge.
			float minX = -Size.Width;
			const float maxX = Program.MapWidth;
			X += 6 * Direction.GetDirectionInt();


			if(Point.X < minX) {
				List.Remove(this);
				return;
			}
			if(maxX < Point.X) {
				List.Remove(this);
				return;
			}
		}
		public void Render(DisplayRenderer dr, float offsetX, float offsetY) {
			dr.DrawImage(Sprite, Direction, Point.X + offsetX, Point.Y + offsetY);
		}
	}
}

/*
 * Enemy projectiles live in a shared static list. Each shot starts 2.5 units right of and below
 * its enemy's point and is moved by its actor on every update. It removes itself when it touches
 * the player, damaging them, or when it leaves the map horizontally.
 */
using System.Collections.Generic;
using SharpDX;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.State {
	internal sealed class EnemyShotState : IMapObjectState {
		/// <summary>
		/// Updata removes shots from this list, so a loop that updates every shot has to cope with
		/// the list shrinking while it runs.
		/// </summary>
		public static readonly List<EnemyShotState> List = new List<EnemyShotState>();

		public IEnemyShotActor Actor     { get; private set; }
		public BitmapResource  Sprite    { get { return Actor.Sprite; } }
		public Direction       Direction { get; set; }
		public Vector2         Point     { get; set; }
		public Size2F          Size      { get { return this.GetSize(); } }
		public RectangleF      BodyRect  { get { return this.GetBodyRect(); } }
		public float           X         { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public float           Y         { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public float           Width     { get { return Size.Width; } }
		public float           Height    { get { return Size.Height; } }

		public EnemyShotState(EnemyState enemy, IEnemyShotActor actor) {
			this.Direction = enemy.Direction;
			this.X         = enemy.Point.X + 2.5f;
			this.Y         = enemy.Point.Y + 2.5f;
			this.Actor     = actor;
		}

		public void Updata() {
			// With minX set to minus the sprite width, a shot is dropped only once it is fully off
			// the left edge. For example, a width of 10 is removed below X -10.
			float minX = -Size.Width;
			const float maxX = Program.MapWidth;

			Actor.Updata(this);

			// There is no return after a hit, so the bound checks still run. A second Remove on
			// List<T> simply returns false.
			if(PlayerState.Instance.BodyRect.Intersects(BodyRect)) {
				PlayerState.Instance.AddDamage();
				EnemyShotState.List.Remove(this);
			}
			if(Point.X < minX) {
				EnemyShotState.List.Remove(this);
				return;
			}
			if(maxX < Point.X) {
				EnemyShotState.List.Remove(this);
				return;
			}
		}

		public void Render(DisplayRenderer dr, float offsetX, float offsetY) {
			dr.DrawImage(Sprite, Direction, Point.X + offsetX, Point.Y + offsetY);
		}
	}
}

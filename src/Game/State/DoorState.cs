/*
 * Holds one door and one key, each a singleton. The door counts as open exactly when the key does
 * not exist, so the key has to be collected (or removed when it is placed) before the door works.
 * Updata reads PlayerState.Instance for collisions. On a successful escape it changes the player's
 * counters and time, then replaces the display's scene with a new ActionScene.
 */
using System;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;
using SharpDX;

namespace QuickEscaper2.Game.State
{
	internal sealed class DoorState : IMapObjectState
	{
		public static readonly DoorState Instance = new DoorState();
		public sealed class DoorKey : IMapObjectState
		{
			public static readonly DoorState.DoorKey Instance = new DoorState.DoorKey();
			public Boolean Exists { get; set; }
			public BitmapResource Sprite { get { return BitmapResource.DoorKey; } }
			public Direction Direction { get; set; }
			public Vector2 Point { get; set; }
			public Size2F Size { get { return this.GetSize(); } }
			public RectangleF BodyRect { get { return this.GetBodyRect(); } }
			public Single X { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
			public Single Y { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
			public Single Width { get { return Size.Width; } }
			public Single Height { get { return Size.Height; } }
			private DoorKey() { }
			/// <summary>
			/// SetPoint positions the key. If that lands inside the player's NearRect, the key is
			/// removed at once and the door starts open.
			/// </summary>
			public void Set(Direction direction, float offsetX, Single offsetY = 0)
			{
				Direction = direction;
				Exists = true;
				this.SetPoint(offsetX, offsetY, Direction);
				if (PlayerState.Instance.NearRect.Intersects(BodyRect)) { Exists = false; }
			}

			public void Render(DisplayRenderer dr, float offsetX, float offsetY)
			{
				if (Exists) { dr.DrawImage(Sprite, Direction, Point.X + offsetX, Point.Y + offsetY); }
			}
		}
		public DoorKey Key { get { return DoorKey.Instance; } }
		public Boolean IsOpen { get { return !Key.Exists; } }
		public BitmapResource Sprite { get { return IsOpen ? BitmapResource.DoorOpen : BitmapResource.DoorClose; } }
		public Direction Direction { get; set; }
		public Vector2 Point { get; set; }
		public Size2F Size { get { return this.GetSize(); } }
		public RectangleF BodyRect { get { return this.GetBodyRect(); } }
		public Single X { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public Single Y { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public Single Width { get { return Size.Width; } }
		public Single Height { get { return Size.Height; } }

		private DoorState() { }

		/// <summary>
		/// Key.Exists is left false here, so the door reads as open until Key.Set places a key.
		/// </summary>
		public void Init()
		{
			Direction = Direction.Right;
			Key.Direction = Direction.Right;
			Key.Exists = false;
		}

		public void Render(DisplayRenderer dr, float offsetX, float offsetY)
		{
			dr.DrawImage(Sprite, Direction, Point.X + offsetX, Point.Y + offsetY);
			Key.Render(dr, offsetX, offsetY);
		}

		public void Updata(KeyboardEvent e, Display display)
		{
			var p = PlayerState.Instance;
			// The pickup is checked before the Up press, so collecting the key and pressing Up on
			// the same frame opens the door that frame.
			if (Key.Exists && p.BodyRect.Intersects(Key.BodyRect))
			{
				p.Score += 1;
				Key.Exists = false;
			}
			// StartPress fires only on the first frame of a press, so holding Up escapes once.
			if (e.GetUseKeyState(UseKeyButton.Up) == UseKeyState.StartPress)
			{
				if (IsOpen && p.BodyRect.Intersects(BodyRect))
				{
					p.EscapeCount += 1;
					p.NowFloor += 1;
					p.Score += 1;
					// The LimitTime setter clamps the result. For example, 540 + 180 = 720 is
					// stored as 600.
					p.LimitTime += PlayerState.HeelLimitTime;
					display.Scene = new ActionScene();
				}
			}
		}
	}
}

/*
 * A single shared map item. Init clears it. Set places an item of a given type but cancels it if
 * it lands near the player. Updata applies the pickup on contact with the player, and Render
 * chooses the sprite by item type.
 */
using SharpDX;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.State {
	internal sealed class ItemState : IMapObjectState {
		public static readonly ItemState Instance = new ItemState();

		private ItemState() {}

		public ItemType       ItemType  { get; private set; }
		public bool           Exists    { get; set; }
		/// <summary>
		/// Sprite is fixed to Item0, so Size and BodyRect use the Item0 frame size for every type,
		/// even though Render draws Item1 to Item5.
		/// </summary>
		public BitmapResource Sprite    { get { return BitmapResource.Item0; } }
		public Direction      Direction { get; set; }
		public Vector2        Point     { get; set; }
		public Size2F         Size      { get { return this.GetSize(); } }
		public RectangleF     BodyRect  { get { return this.GetBodyRect(); } }
		public float          X         { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public float          Y         { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public float          Width     { get { return Size.Width; } }
		public float          Height    { get { return Size.Height; } }

		public void Init() {
			Exists    = false;
			Direction = Direction.Right;
		}

		public void Set(ItemType itemType, Direction direction, float offsetX, float offsetY = 0) {
			ItemType  = itemType;
			Direction = direction;
			Exists    = true;
			this.SetPoint(offsetX, offsetY, Direction);

			// An item set inside the player's NearRect is cancelled at once.
			if(PlayerState.Instance.NearRect.Intersects(BodyRect)) {
				Exists = false;
			}
		}

		public void Updata() {
			var pState = PlayerState.Instance;

			// Exists is cleared before the effect is applied, so each item is collected only once.
			if(Exists && pState.BodyRect.Intersects(BodyRect)) {
				Exists = false;
				switch(ItemType) {
					case ItemType.LifeHeel:
						// The bonus depends on Hp being full before the heal. The increment still
						// runs afterwards.
						if(pState.Hp == PlayerState.MaxHp) { pState.Score += 50; }
						pState.Hp           += 1;
						break;

					case ItemType.TimeHeel:
						// Unlike the life and shot cases, this case compares after adding, so the
						// bonus is given whenever the new time reaches the maximum.
						PlayerState.Instance.LimitTime += PlayerState.HeelLimitTime;
						if(PlayerState.Instance.LimitTime >= PlayerState.MaxLimitTime) { pState.Score += 50; }
						break;

					case ItemType.ShotCountHeel:
						if(pState.ShotCount == PlayerState.MaxShotCount) { pState.Score += 50; }
						pState.ShotCount    += 10;
						break;

					case ItemType.ScoreUp0: pState.Score += 1000; break;
					case ItemType.ScoreUp1: pState.Score += 2000; break;
					case ItemType.ScoreUp2: pState.Score += 10000; break;
					// Any item type without a case here throws.
					default: throw new System.NotImplementedException();
				}
			}
		}
		public void Render(DisplayRenderer dr, float offsetX, float offsetY) {
			if(Exists) {
				BitmapResource bmp;
				switch(ItemType) {
					case ItemType.LifeHeel:		bmp = BitmapResource.Item0; break;
					case ItemType.TimeHeel:		bmp = BitmapResource.Item1; break;
					case ItemType.ShotCountHeel:	bmp = BitmapResource.Item2; break;
					case ItemType.ScoreUp0:		bmp = BitmapResource.Item3; break;
					case ItemType.ScoreUp1:		bmp = BitmapResource.Item4; break;
					case ItemType.ScoreUp2:		bmp = BitmapResource.Item5; break;
					default: throw new System.NotImplementedException();
				}
				dr.DrawImage(bmp, Direction, Point.X + offsetX, Point.Y + offsetY);
			}
		}
	}
}

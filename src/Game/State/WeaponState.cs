/*
 * Tracks a weapon attached to a character. It has two countdown timers clamped at zero: a use time
 * during which the weapon is drawn, and a cooldown that runs only once use ends. Its position is
 * kept one user-width in front of its owner. Each Updata call ticks the timers, asks the pluggable
 * IUpdataMethod to re-arm the weapon once the cooldown hits zero, then snaps the weapon to its
 * user.
 */
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;
using SharpDX;

namespace QuickEscaper2.Game.State
{
	internal sealed class WeaponState : IMapObjectState
	{
		private int usingTime;
		private int notUseTime;

		public int UsingTime
		{
			get { return usingTime; }
			set
			{
				var min = 0;

				// Negative values clamp to 0, so repeated decrements stop at zero.
				usingTime = value < min ? min : value;
			}
		}

		public bool IsUsing { get { return UsingTime > 0; } }

		public int NotUseTime
		{
			get { return notUseTime; }
			set
			{
				var min = 0;

				notUseTime = value < min ? min : value;
			}
		}

		public bool CanUse { get { return NotUseTime == 0; } }
		public ICharacterState User { get; private set; }
		public BitmapResource Sprite { get; set; }
		public Direction Direction { get; set; }
		public Vector2 Point { get; set; }
		public SharpDX.Size2F Size { get { return this.GetSize(); } }
		public RectangleF BodyRect { get { return this.GetBodyRect(); } }

		public float X
		{
			get { return Point.X; }
			set { Point = new Vector2(value, Point.Y); }
		}

		public float Y
		{
			get { return Point.Y; }
			set { Point = new Vector2(Point.X, value); }
		}

		public float Width { get { return Size.Width; } }
		public float Height { get { return Size.Height; } }
		public IUpdataMethod UpdataMethod { get; set; }

		public WeaponState(ICharacterState user, IUpdataMethod updataMethod, BitmapResource sprite)
		{
			User = user;
			UpdataMethod = updataMethod;

			Sprite = sprite;
		}

		public void Init()
		{
			UsingTime = 0;
			NotUseTime = 0;
		}

		public void Updata(KeyboardEvent e, int usingTime, int notUseTime)
		{
			UsingTime -= 1;
			// The cooldown runs only once use has ended. A 10/12 pair re-arms 21 calls after
			// arming, because the call that ends use also takes the first cooldown step.
			if (!IsUsing)
				NotUseTime -= 1;

			if (CanUse)
				UpdataMethod.Updata(this, e, usingTime, notUseTime);

			Move();
		}

		private void Move()
		{
			var x = User.Point.X;
			var y = User.Point.Y;

			// Places the weapon one user-width to the right or left of the user's point. For
			// example, a 20-wide user at x 100 facing Left puts it at 80.
			x += User.Size.Width * User.Direction.GetDirectionInt();

			Direction = User.Direction;
			Point = new Vector2(x, y);
		}

		public void Render(DisplayRenderer dr, float offsetX, float offsetY)
		{
			// Drawn only while in use.
			if (IsUsing)
				dr.DrawImage(Sprite, Direction, Point.X + offsetX, Point.Y + offsetY);
		}

		public interface IUpdataMethod
		{
			void Updata(WeaponState useWeapon, KeyboardEvent e, int usingTime, int notUseTime);
		}
	}
}

/*
 * Holds the single player's health, time limit, ammo, floor, score, position and weapon. The
 * setters clamp the bounded values. Reset starts a run with a mode and a starting floor.
 * InitStartFloorTime clears movement, invincibility, shot delay and the weapon for a floor. Updata
 * runs once per frame in a fixed order: it counts down invincibility and shot delay, drains time,
 * then handles walking, jumping, the weapon and shooting. Time values count frames, and Second1 is
 * 60.
 */
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;
using SharpDX;
using System;
using System.Collections.Generic;

namespace QuickEscaper2.Game.State
{
	internal sealed class PlayerState : ICharacterState, IMapObjectState
	{
		public static readonly PlayerState Instance = new PlayerState();
		/// <summary>
		/// Copies the using and idle times into the weapon only on the frame the Weapon key is
		/// first pressed. Updata passes DefaultShotCount and 5.
		/// </summary>
		private sealed class WeaponUpdater : WeaponState.IUpdataMethod
		{
			public void Updata(WeaponState useWeapon, KeyboardEvent e, Int32 usingTime, Int32 notUseTime)
			{
				if (e.GetUseKeyState(UseKeyButton.Weapon) == UseKeyState.StartPress)
				{
					useWeapon.UsingTime = usingTime;
					useWeapon.NotUseTime = notUseTime;
				}
			}
		}
		public const Int32 MaxHp = 7;
		public const Int32 DefaultHp = 4;
		private Int32 hp;
		public const Single Second1 = 60;
		public const Single MaxLimitTime = Second1 * 10;
		public const Single DefaultLimitTime = Second1 * 5;
		public const Single HeelLimitTime = Second1 * 3;
		private Single limitTime;
		public const Int32 MaxShotCount = 20;
		public const Int32 DefaultShotCount = 10;
		private Int32 shotCount;
		private Int32 nowFloor;
		/// <summary>
		/// Hp stays within 0 to 7, so further damage at 0 keeps IsDead true.
		/// </summary>
		public Int32 Hp { get { return hp; } set { hp = MathUtil.Clamp(value, 0, MaxHp); } }
		public Boolean IsDead { get { return Hp == 0; } }
		public Boolean IsPinch { get { return Hp < 3; } }
		public Single LimitTime { get { return limitTime; } set { limitTime = MathUtil.Clamp(value, 0, MaxLimitTime); } }
		public Single LimitTimePercent { get { return LimitTime / MaxLimitTime; } }
		public Boolean IsTimeOver { get { return LimitTime == 0; } }
		public Int32 ShotCount { get { return shotCount; } set { shotCount = MathUtil.Clamp(value, 0, MaxShotCount); } }
		public Boolean CanNotShot { get { return ShotCount == 0; } }
		private Int32 shotDelay;
		/// <summary>
		/// The per-frame decrement in Updata stops at 0, which re-enables shooting.
		/// </summary>
		public Int32 ShotDelay { get { return shotDelay; } private set { shotDelay = value < 0 ? 0 : value; } }
		public Boolean CanShotTime { get { return ShotDelay == 0; } }
		public Int32 NowFloor { get { return nowFloor; } set { nowFloor = value < 0 ? 0 : value; } }
		public Int32 Score { get; set; }
		public String GameMode { get; private set; }
		public Int32 EscapeCount { get; set; }
		public BitmapResource Sprite { get { return BitmapResource.Player; } }
		public Direction Direction { get; set; }
		public Vector2 Point { get; set; }
		public Size2F Size { get { return this.GetSize(); } }
		public RectangleF BodyRect { get { return this.GetBodyRect(); } }
		public Single X { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public Single Y { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public Single Width { get { return Size.Width; } }
		public Single Height { get { return Size.Height; } }
		/// <summary>
		/// The body widened by 20 on each side at the same height. DoorKey.Set uses it to avoid
		/// placing the key on the player.
		/// </summary>
		public RectangleF NearRect { get { return new RectangleF(X - 20, Y, Width + 40, Height); } }
		public Single Gravity { get; private set; }
		public Boolean CanJump { get; private set; }
		public Single InvincibleTime { get; private set; }
		public Boolean IsInvincible { get { return InvincibleTime > 0; } }
		public WeaponState Weapon { get; private set; }
		public Boolean IsHide { get; set; }

		private PlayerState()
		{
			Reset("");
		}
		public void Reset(String mode, Int32 startFloor = 0)
		{
			Hp = DefaultHp;
			LimitTime = DefaultLimitTime;
			ShotCount = DefaultShotCount;
			NowFloor = startFloor;
			Score = 0;
			EscapeCount = 0;
			Direction = Direction.Right;
			Weapon = new WeaponState(this, new WeaponUpdater(), BitmapResource.PlayerWeapon);
			GameMode = mode;
		}
		public void InitStartFloorTime()
		{
			Gravity = 0;
			CanJump = true;
			InvincibleTime = 0;
			ShotDelay = 0;
			Weapon.Init();
		}

		public void Updata(KeyboardEvent e)
		{
			if (IsInvincible) { InvincibleTime--; }
			ShotDelay--;
			LimitTimeDown();
			Walk(e);
			Jump(e);
			Weapon.Updata(e, DefaultShotCount, 5);
			AddShot(e);
		}

		private void AddShot(KeyboardEvent e)
		{
			// A shot needs zero delay and ammo left. It spends one shot, blocks shooting for 20
			// frames, and adds a new shot to the shared list.
			if (!CanShotTime) { return; }
			if (CanNotShot) { return; }
			if (e.GetUseKeyState(UseKeyButton.Shot) == UseKeyState.StartPress)
			{
				ShotCount -= 1;
				ShotDelay = MaxShotCount;
				PlayerShotState.List.Add(new PlayerShotState(this));
			}
		}

		private void LimitTimeDown()
		{
			// Time does not drain while the player is invincible. Reaching 0 triggers AddDamage,
			// which refills time to at least 300. Each expiry therefore costs 1 Hp, followed by 60
			// safe frames.
			if (!IsInvincible) { LimitTime--; }
			if (IsTimeOver) { AddDamage(); }
		}
		public void AddDamage()
		{
			if (!IsInvincible)
			{
				InvincibleTime = Second1;
				Hp -= 1;
				// After damage, time and ammo are raised back to at least their defaults, never
				// lowered.
				LimitTime = LimitTime < DefaultLimitTime ? DefaultLimitTime : LimitTime;
				ShotCount = ShotCount < DefaultShotCount ? DefaultShotCount : ShotCount;
			}
		}
		private void Walk(KeyboardEvent e)
		{
			Single x = Point.X;
			if (e.IsUseKeyPress(UseKeyButton.Left))
			{
				x -= 3;
				Direction = Direction.Left;
			}
			else if (e.IsUseKeyPress(UseKeyButton.Right))
			{
				x += 3;
				Direction = Direction.Right;
			}
			// Keeps the whole sprite inside the map horizontally.
			x = MathUtil.Clamp(x, 0, Program.MapWidth - Size.Width);
			Point = new Vector2(x, Point.Y);
		}

		private const float jumpPower = -12;
		private void Jump(KeyboardEvent e)
		{
			Single y = Point.Y;
			Single ry = Program.MapBottomLine - Size.Height;
			// Fall speed grows by 1 per frame up to 12. A jump starts at -12, so the rise lasts
			// about 12 frames.
			Gravity += 1;
			Gravity = Gravity > 12 ? 12 : Gravity;
			y += Gravity;
			// Landing snaps the player to the bottom line and re-enables jumping. The jump check
			// comes after this, so a jump can start on the landing frame.
			if (y > ry)
			{
				y = ry;
				CanJump = true;
			}
			Point = new Vector2(Point.X, y);
			if (e.GetUseKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress && CanJump)
			{
				Gravity = jumpPower;
				CanJump = false;
			}
		}
	}
}

/*
 * Enemy behaviours. Each one is an IEnemyAction that is called once per frame with the keyboard
 * and the enemy's state, and it moves, turns, hides or fires through that state; its Sprite
 * property picks the bitmap. Timed behaviours keep a frame counter that loops back to 0, so each
 * instance must belong to a single enemy. Shooters add EnemyShotState objects to the shared shot
 * list, each with its own IEnemyShotActor mover. Several behaviours read the player singleton to
 * aim or turn.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.State
{
	internal static class EnemyAction
	{
		public sealed class JumpBall : IEnemyAction
		{
			private const int jumpPower = -10;
			private int time;
			private float gravity;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				// The cycle is 35 frames. At frame 10 the vertical speed is set to -10. From frame
				// 11 to 29 the speed gains 1 per frame and moves Y, so speeds -9 through 9 sum to
				// zero and the enemy lands exactly where it started. Frames 30 to 35 are a rest
				// before the counter restarts.
				time += 1;
				if (time == 10)
				{
					gravity = jumpPower;
				}
				else if (time > 10 && time < 30)
				{
					gravity += 1;
					state.Y += gravity;
				}
				else if (time == 35)
				{
					time = 0;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy0; } }
		}

		public sealed class WalkMan : IEnemyAction
		{
			public void Action(KeyboardEvent e, EnemyState state)
			{
				var min = 0;
				var max = Program.MapWidth - state.Width;

				// Moves 1 unit per frame. At a map edge it clamps X into 0 to MapWidth minus
				// Width, then reverses direction.
				state.X += 1 * state.Direction.GetDirectionInt();
				if (state.X < min)
				{
					state.X = min;
					state.Direction = Direction.Right;
				}
				else if (state.X > max)
				{
					state.X = max;
					state.Direction = Direction.Left;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy1; } }
		}

		public sealed class FatWalkMan : IEnemyAction
		{
			public void Action(KeyboardEvent e, EnemyState state)
			{
				var min = 0;
				var max = Program.MapWidth - state.Width;

				// Same edge bounce as WalkMan, at 0.8 units per frame.
				state.X += 0.8f * state.Direction.GetDirectionInt();
				if (state.X < min)
				{
					state.X = min;
					state.Direction = Direction.Right;
				}
				else if (state.X > max)
				{
					state.X = max;
					state.Direction = Direction.Left;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy2; } }
		}

		public sealed class Cannon : IEnemyAction
		{
			private int time;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				// Fires once, at frame 60 of each 180-frame cycle, and turns to face the player on
				// every frame.
				time += 1;
				if (time == 60)
				{
					AddShot(state);
				}
				else if (time == 180)
				{
					time = 0;
				}

				Turn(state);
			}

			private void Turn(EnemyState state)
			{
				var player = PlayerState.Instance.BodyRect.Center;
				var myself = state.BodyRect.Center;

				// When both centres are equal, the facing is left as it is.
				if (player.X < myself.X)
					state.Direction = Direction.Left;
				else if (player.X > myself.X)
					state.Direction = Direction.Right;
			}

			private void AddShot(EnemyState state)
			{
				// Each shot gets its own Shot mover, which the shot list then drives.
				EnemyShotState.List.Add(new EnemyShotState(state, new Shot()));
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy3; } }

			private sealed class Shot : IEnemyShotActor
			{
				public BitmapResource Sprite { get { return BitmapResource.EnemyShot0; } }

				public void Updata(EnemyShotState shot)
				{
					// Flies straight along the shot's direction at 1.2 units per frame.
					shot.X += 1.2f * shot.Direction.GetDirectionInt();
				}
			}
		}

		public sealed class Wheel : IEnemyAction
		{
			public void Action(KeyboardEvent e, EnemyState state)
			{
				var min = 0;
				var max = Program.MapWidth - state.Width;

				// Same edge bounce as WalkMan, at 2.5 units per frame.
				state.X += 2.5f * state.Direction.GetDirectionInt();
				if (state.X < min)
				{
					state.X = min;
					state.Direction = Direction.Right;
				}
				else if (state.X > max)
				{
					state.X = max;
					state.Direction = Direction.Left;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy4; } }
		}

		public sealed class MimicItem : IEnemyAction
		{
			private BitmapResource bmp;

			public MimicItem()
			{
				// Picks one of six item sprites when constructed, so the disguise stays fixed for
				// this enemy; Action does nothing.
				switch (MathHelper.Random.Next(6))
				{
					case 0: bmp = BitmapResource.Item0; break;
					case 1: bmp = BitmapResource.Item1; break;
					case 2: bmp = BitmapResource.Item2; break;
					case 3: bmp = BitmapResource.Item3; break;
					case 4: bmp = BitmapResource.Item4; break;
					case 5: bmp = BitmapResource.Item5; break;
				}
			}

			public void Action(KeyboardEvent e, EnemyState state)
			{

			}

			public BitmapResource Sprite { get { return bmp; } }
		}

		public sealed class MimicDoor : IEnemyAction
		{
			public void Action(KeyboardEvent e, EnemyState state)
			{

			}

			/// <summary>
			/// Shows the real door's current open or closed bitmap, so the mimic matches it.
			/// </summary>
			public BitmapResource Sprite { get { return DoorState.Instance.IsOpen ? BitmapResource.DoorOpen : BitmapResource.DoorClose; } }
		}

		public sealed class JumpMan : IEnemyAction
		{
			private const int jumpPower = -10;
			private int time;
			private float gravity;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				Walk(state);
				Jump(e, state);
			}

			private void Walk(EnemyState state)
			{
				var min = 0;
				var max = Program.MapWidth - state.Width;

				state.X += 1 * state.Direction.GetDirectionInt();
				if (state.X < min)
				{
					state.X = min;
					state.Direction = Direction.Right;
				}
				else if (state.X > max)
				{
					state.X = max;
					state.Direction = Direction.Left;
				}
			}

			private void Jump(KeyboardEvent e, EnemyState state)
			{
				// A jump starts only when the jump key enters StartPress while time is 0. Frame 2
				// sets the speed to -10, and frames 3 to 21 apply -9 up to 9, so Y returns to its
				// start. Frame 22 ends the jump. Walking continues the whole time.
				if (time == 0)
				{
					if (e.GetUseKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
						time = 1;
				}
				else
				{
					time += 1;
					if (time == 2)
					{
						gravity = jumpPower;
					}
					else if (time > 2 && time < 22)
					{
						gravity += 1;
						state.Y += gravity;
					}
					else if (time == 22)
					{
						time = 0;
					}
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy5; } }
		}

		public sealed class Ghost : IEnemyAction
		{
			private int time;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				// The cycle is 100 frames: hidden for frames 1 to 69 and visible for 70 to 99. At
				// 100 the counter resets and IsHide keeps its visible value for that frame.
				time += 1;
				if (time < 70)
				{
					state.IsHide = true;
				}
				else if (time < 100)
				{
					state.IsHide = false;
				}
				else if (time == 100)
				{
					time = 0;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy6; } }
		}

		public sealed class Satellite : IEnemyAction
		{
			private int time;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				time += 1;
				if (time == 60)
				{
					// Like Cannon, fires once at frame 60 of a 180-frame cycle, but does not turn.
					EnemyShotState.List.Add(new EnemyShotState(state, new Shot()));
				}
				else if (time == 180)
				{
					time = 0;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy7; } }

			private sealed class Shot : IEnemyShotActor
			{
				private int time;
				private float moveX;
				private float moveY;

				public BitmapResource Sprite { get { return BitmapResource.EnemyShot0; } }

				public void Updata(EnemyShotState shot)
				{
					// On its first update the shot fixes a heading toward the player's centre
					// without moving. After that it keeps the heading at 1.2 × 1.2 = 1.44 units
					// per frame, because GetMove has already scaled by 1.2.
					if (time == 0)
					{
						var player = PlayerState.Instance.BodyRect.Center;
						var myself = shot.BodyRect.Center;

						var rotation = MathHelper.GetRotation(player.X, player.Y, myself.X, myself.Y);
						MathHelper.GetMove(rotation, 1.2f, ref moveX, ref moveY);

						time += 1;
					}
					else
					{
						shot.X += moveX * 1.2f;
						shot.Y += moveY * 1.2f;
					}
				}
			}
		}

		public sealed class SwordMan : IEnemyAction
		{
			private int time;

			public void Action(KeyboardEvent e, EnemyState state)
			{
				// Guarded against player attacks on every frame except those where Attack lowers
				// the guard.
				state.PlayerAttackGuard = true;
				Attack(state);
			}

			private void Attack(EnemyState state)
			{
				var player = PlayerState.Instance;
				// While idle at time 0, faces the player and starts the cycle once the player's
				// near rect touches this body. Frame 10 installs the sword updater and sprite.
				// Frames 11 to 30 drop the guard and tick the weapon. Frame 40 returns to idle.
				if (time == 0)
				{
					Turn(state);
					if (player.NearRect.Intersects(state.BodyRect)) time = 1;
				}
				else
				{
					time += 1;
					if (time == 10)
					{
						state.Weapon.UpdataMethod = new WeaponUpdater();
						state.Weapon.Sprite = BitmapResource.EnemyWeapon0;
					}
					else if (time > 10 && time < 31)
					{
						state.PlayerAttackGuard = false;
						// If the weapon's timers start at 0, the first tick arms it with 10 frames
						// of use and 12 of cooldown. Across frames 11 to 30 it is shown for 10
						// frames and the cooldown never finishes, so there is one swing per cycle.
						state.Weapon.Updata(null, usingTime: 10, notUseTime: 12);
					}
					else if (time == 40)
					{
						state.PlayerAttackGuard = true;
						time = 0;
					}
				}
			}

			private void Turn(EnemyState state)
			{
				var targetBody = PlayerState.Instance.BodyRect.Center;
				var myBody = state.BodyRect.Center;

				if (targetBody.X < myBody.X)
					state.Direction = Direction.Left;
				else if (targetBody.X > myBody.X)
					state.Direction = Direction.Right;
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy8; } }

			/// <summary>
			/// 武器の使用ロジック制御
			/// </summary>
			private sealed class WeaponUpdater : WeaponState.IUpdataMethod
			{
				/// <summary>
				/// Re-arms the weapon unconditionally whenever WeaponState finds it ready; it never
				/// reads the keyboard argument, so passing null is harmless.
				/// </summary>
				public void Updata(WeaponState useWeapon, KeyboardEvent e, int usingTime, int notUseTime)
				{
					useWeapon.UsingTime = usingTime;
					useWeapon.NotUseTime = notUseTime;
				}
			}
		}

		public sealed class SieldMan : IEnemyAction
		{
			public void Action(KeyboardEvent e, EnemyState state)
			{
				var min = 0;
				var max = Program.MapWidth - state.Width;

				state.X += 1 * state.Direction.GetDirectionInt();
				// Always guarded while it patrols like WalkMan.
				state.PlayerAttackGuard = true;

				if (state.X < min)
				{
					state.X = min;
					state.Direction = Direction.Right;
				}
				else if (state.X > max)
				{
					state.X = max;
					state.Direction = Direction.Left;
				}
			}

			public BitmapResource Sprite { get { return BitmapResource.Enemy9; } }
		}
	}
}

/*
 * Checks enemies by starting floor 0 through GameTest.Start, putting enemies straight into
 * EnemyState.List and stepping whole scene frames with chosen keys held. The tests then assert the
 * player's hearts or score and which enemies or shots remain in the shared static lists.
 */
using SharpDX.DirectInput;
using Xunit;
using QuickEscaper2.Game;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Tests
{
	public sealed class EnemyTest : GameTest
	{
		/// <summary>
		/// Puts the enemy straight into the static list that the scene updates, so a test fixes
		/// exactly which kind it is, where it stands and which way it faces.
		/// </summary>
		private static EnemyState Put(EnemyType type, Direction direction, float x)
		{
			var enemy = new EnemyState(type, direction, x);
			EnemyState.List.Add(enemy);
			return enemy;
		}

		[Fact]
		public void TouchingAnEnemyCostsAHeartThenInvincibility()
		{
			var p = Start(0);
			// The enemy stands at the player's own x, so the first frame overlaps them: hearts
			// fall from 4 to 3 and the player turns invincible.
			Put(EnemyType.WalkMan, Direction.Left, p.X);
			Frame();
			Assert.Equal(3, p.Hp);
			Assert.True(p.IsInvincible);
			// Thirty more frames with the enemy still on the player leave hearts at 3, which is
			// what the invincibility buys.
			Frames(30);
			Assert.Equal(3, p.Hp);
		}

		[Fact]
		public void WeaponAndShotsKillEnemiesForTheirScore()
		{
			var p = Start(0);
			// The player starts at x 20 and the weapon swings 20 ahead, so a JumpBall at 40 dies
			// to one X press, for 5 points.
			var ball = Put(EnemyType.JumpBall, Direction.Left, 40);
			Frame(Key.X);
			Assert.DoesNotContain(ball, EnemyState.List);
			Assert.Equal(5, p.Score);

			var walker = Put(EnemyType.WalkMan, Direction.Right, 100);
			// A shot fired with C reaches the WalkMan at 100 within 13 frames, and the hit removes
			// the shot as well as the enemy, for 10 points (5 to 15).
			Frame(Key.C);
			Frames(12);
			Assert.DoesNotContain(walker, EnemyState.List);
			Assert.Empty(PlayerShotState.List);
			Assert.Equal(15, p.Score);
		}

		[Fact]
		public void SieldManGuardsItsFront()
		{
			var p = Start(0);
			// Facing left, this SieldMan faces the player at x 20, so the swing leaves it alive.
			var front = Put(EnemyType.SieldMan, Direction.Left, 40);
			Frame(Key.X);
			Assert.Contains(front, EnemyState.List);

			EnemyState.List.Clear();
			// The 15 frames let the swing and the rest after it pass, so the next X press counts.
			Frames(15);
			var back = Put(EnemyType.SieldMan, Direction.Right, 40);
			Frame(Key.X);
			Assert.DoesNotContain(back, EnemyState.List);
			// Struck from behind it dies, and its 300 points are the whole score.
			Assert.Equal(300, p.Score);
		}

		[Fact]
		public void SwordManGuardsUntilItSwingsAtANearPlayer()
		{
			var p = Start(0);
			var sword = Put(EnemyType.SwordMan, Direction.Right, 40);
			// Put facing away, the SwordMan has turned toward the player by the end of the first
			// frame and survives the swing.
			Frame(Key.X);
			Assert.Contains(sword, EnemyState.List);
			Assert.Equal(Direction.Left, sword.Direction);
			Frames(10);
			Assert.Equal(3, p.Hp);
			// After a heart is lost and 5 more frames pass, X kills it; a score of exactly 500
			// shows the first swing earned nothing.
			Frames(5);
			Frame(Key.X);
			Assert.DoesNotContain(sword, EnemyState.List);
			Assert.Equal(500, p.Score);
		}

		[Theory]
		[InlineData(nameof(EnemyType.Cannon))]
		[InlineData(nameof(EnemyType.Satellite))]
		public void ShooterFiresAShotThatHitsThePlayer(string type)
		{
			var p = Start(0);
			// Full time keeps a time-over from costing a heart during the wait, so only the shot
			// can take the heart asserted at the end.
			p.LimitTime = PlayerState.MaxLimitTime;
			Put(EnumHelper<EnemyType>.Parse(type), Direction.Right, 200);
			// The shooter fires on its 60th frame: no shot after 59, exactly one after the 60th.
			Frames(59);
			Assert.Empty(EnemyShotState.List);
			Frame();
			Assert.Single(EnemyShotState.List);
			// The loop ends as soon as the shot is gone, after at most 170 frames, and Hp 3 shows
			// that it struck the player.
			for (int i = 0; i < 170 && EnemyShotState.List.Count > 0; i++) { Frame(); }
			Assert.Empty(EnemyShotState.List);
			Assert.Equal(3, p.Hp);
		}
	}
}

/*
 * Plays floor 0 or 1 frame by frame through GameTest to pin down walking, jumping, the weapon and
 * shots, the time limit, doors, items, pause and game over, asserting positions, counts and score
 * after set numbers of frames. The last test calls PlayData directly to check which unlock files a
 * result on a given floor writes.
 */
using System.IO;
using SharpDX.DirectInput;
using Xunit;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Tests
{
	public sealed class PlayTest : GameTest
	{
		[Fact]
		public void PlayerWalksAndJumpsOnlyFromTheFloor()
		{
			var p = Start(0);
			// The player starts at x 20 and moves 3 a frame, so one RightArrow frame gives 23; ten
			// LeftArrow frames would reach -7 but stop at 0.
			Frame(Key.RightArrow);
			Assert.Equal(23, p.X);
			Frames(10, Key.LeftArrow);
			Assert.Equal(0, p.X);
			Assert.Equal(Direction.Left, p.Direction);

			// A jump from the floor at y 200 shows 189 after the next frame and 170 two frames
			// later, whatever the second Z does, and 30 idle frames bring the player back to 200.
			Frame(Key.Z);
			Frame();
			Assert.Equal(189, p.Y);
			Frame(Key.Z);
			Frame();
			Assert.Equal(170, p.Y);
			Frames(30);
			Assert.Equal(200, p.Y);
		}

		[Fact]
		public void WeaponSwingsTenFramesThenRestsAndShotsWaitTheirDelay()
		{
			var p = Start(0);
			// X starts a swing lasting 10 frames with the weapon 20 ahead of the player; on the
			// next frame it ends, an X press in the rest after it is refused, and X after 3 more
			// frames swings again.
			Frame(Key.X);
			Frames(9);
			Assert.True(p.Weapon.IsUsing);
			Assert.Equal(p.X + 20, p.Weapon.X);
			Frame();
			Assert.False(p.Weapon.IsUsing);
			Frame(Key.X);
			Assert.False(p.Weapon.IsUsing);
			Frames(3);
			Frame(Key.X);
			Assert.True(p.Weapon.IsUsing);

			// The C press two frames after the first shot adds none, because of the shot delay,
			// and ShotCount shows a single shot spent.
			Frame(Key.C);
			Frame();
			Frame(Key.C);
			Assert.Single(PlayerShotState.List);
			Assert.Equal(9, p.ShotCount);
			// After 18 more frames the delay has passed and a second shot joins the first; 70
			// frames later both have left the list.
			Frames(18);
			Frame(Key.C);
			Assert.Equal(2, PlayerShotState.List.Count);
			Frames(70);
			Assert.Empty(PlayerShotState.List);

			// With no shots left, C fires nothing.
			p.ShotCount = 0;
			Frame(Key.C);
			Assert.Empty(PlayerShotState.List);
		}

		[Fact]
		public void TimeOverCostsAHeartAndRefillsTimeAndShots()
		{
			var p = Start(0);
			// LimitTime drops by one each frame: from 2, the first frame leaves 4 hearts, and the
			// second reaches zero, costs a heart and refills time and shots to their defaults.
			p.LimitTime = 2;
			p.ShotCount = 3;
			Frame();
			Assert.Equal(4, p.Hp);
			Frame();
			Assert.Equal(3, p.Hp);
			Assert.Equal(PlayerState.DefaultLimitTime, p.LimitTime);
			Assert.Equal(PlayerState.DefaultShotCount, p.ShotCount);
			// The frame after a time-over finds the player invincible and the time still at its
			// default.
			Frame();
			Assert.True(p.IsInvincible);
			Assert.Equal(PlayerState.DefaultLimitTime, p.LimitTime);
		}

		[Fact]
		public void DoorOpensWithTheKeyAndUpThereEscapesToANewFloor()
		{
			var p = Start(1);
			var door = DoorState.Instance;
			var scene = Display.Scene;
			p.X = door.X;
			// Up at a closed door does nothing.
			Frame(Key.UpArrow);
			Assert.False(door.IsOpen);
			Assert.Equal(1, p.NowFloor);

			// Standing on the key opens the door, for 1 point.
			p.X = door.Key.X;
			Frame();
			Assert.True(door.IsOpen);
			Assert.Equal(1, p.Score);

			p.X = door.X;
			var time = p.LimitTime;
			// Up at the open door swaps in a new scene for floor 2, adds an escape and a point,
			// sets time to the old value less one frame's tick plus HeelLimitTime, puts the player
			// at x 30 and gives the new floor a TimeHeel.
			Frame(Key.UpArrow);
			Assert.NotSame(scene, Display.Scene);
			Assert.Equal(2, p.NowFloor);
			Assert.Equal(1, p.EscapeCount);
			Assert.Equal(2, p.Score);
			Assert.Equal(time - 1 + PlayerState.HeelLimitTime, p.LimitTime);
			Assert.Equal(30, p.X);
			Assert.Equal(ItemType.TimeHeel, ItemState.Instance.ItemType);
		}

		[Fact]
		public void EachItemHasItsEffectOnce()
		{
			var p = Start(0);
			var item = ItemState.Instance;
			// take sets an item of the given type at the player's x and runs two item updates.
			System.Action<ItemType> take = type => { item.Set(type, Direction.Right, 200); item.X = p.X; item.Updata(); item.Updata(); };

			// LifeHeel raises 4 hearts to 5; at 7 hearts it gives 50 points instead.
			take(ItemType.LifeHeel);
			Assert.Equal(5, p.Hp);
			p.Hp = 7;
			take(ItemType.LifeHeel);
			Assert.Equal(50, p.Score);

			p.LimitTime = 100;
			// TimeHeel adds 180 (100 to 280); at a time of 500 it gives 50 points instead.
			take(ItemType.TimeHeel);
			Assert.Equal(280, p.LimitTime);
			Assert.Equal(50, p.Score);
			p.LimitTime = 500;
			take(ItemType.TimeHeel);
			Assert.Equal(100, p.Score);

			// ShotCountHeel refills shots to 20; taken again at 20 it gives 50 points.
			take(ItemType.ShotCountHeel);
			Assert.Equal(20, p.ShotCount);
			Assert.Equal(100, p.Score);
			take(ItemType.ShotCountHeel);
			Assert.Equal(150, p.Score);

			// The three score items together add 13000 (150 to 13150), and the last leaves no item
			// behind.
			take(ItemType.ScoreUp0);
			take(ItemType.ScoreUp1);
			take(ItemType.ScoreUp2);
			Assert.Equal(13150, p.Score);
			Assert.False(item.Exists);
		}

		[Fact]
		public void PauseStopsEveryUpdateUntilPressedAgain()
		{
			var p = Start(0);
			EnemyState.List.Add(new EnemyState(EnemyType.WalkMan, Direction.Left, 300));
			Frame(Key.P);
			var time = p.LimitTime;
			// While paused, the player stays at 20, the time stays put and the enemy stays at 300,
			// though RightArrow is held for 5 frames.
			Frames(5, Key.RightArrow);
			Assert.Equal(20, p.X);
			Assert.Equal(time, p.LimitTime);
			Assert.Equal(300, EnemyState.List[0].X);

			// A second P resumes play, and one RightArrow frame moves the player from 20 to 23.
			Frame(Key.P);
			Frame(Key.RightArrow);
			Assert.Equal(23, p.X);
		}

		[Fact]
		public void GameOverFollowsFiftyFramesAfterTheLastHeartSavesTheResultAndZReturnsToTitle()
		{
			var p = Start(0);
			p.Hp = 1;
			p.LimitTime = 1;
			// With one heart and one tick of time left, the first frame kills the player; the
			// scene lasts 49 more frames and becomes GameOverScene on the 50th, when the result
			// file gives the mode, floor 0 written as 1, the escapes and the score.
			Frame();
			Assert.True(p.IsDead);
			Frames(49);
			Assert.IsType<ActionScene>(Display.Scene);
			Frame();
			Assert.IsType<GameOverScene>(Display.Scene);
			Assert.Equal("テストでプレイし、\nフロア 1でゲームオーバー\n\n脱出回数 0\n　　得点 0\n", File.ReadAllText("結果.txt"));

			Frame(Key.Z);
			Assert.IsType<TitleScene>(Display.Scene);
		}

		[Theory]
		[InlineData(350, false, false)]
		[InlineData(351, true, false)]
		[InlineData(551, true, true)]
		public void ResultPastFloor350And550UnlocksModes(int floor, bool veryHard, bool last)
		{
			// A result saved past floor 350 creates veryHard.txt, and past 550 also last.txt;
			// floor 350 itself unlocks nothing.
			PlayData.Reset("テスト", floor);
			PlayData.Save();
			Assert.Equal(veryHard, File.Exists("veryHard.txt"));
			Assert.Equal(last, File.Exists("last.txt"));
		}
	}
}

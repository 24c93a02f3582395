/*
 * Drives the title, config and mode-select scenes and a bare TextMenuList through GameTest's key
 * presses, asserting which scene Display holds afterwards. It also checks the key bindings kept in
 * UseKeyButton attributes, their config.txt file, and the unlock files that decide which modes are
 * offered; GameTest's constructor deletes those files and resets the bindings before each test.
 */
using System;
using System.IO;
using SharpDX;
using SharpDX.DirectInput;
using Xunit;
using QuickEscaper2.Game;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Tests
{
	public sealed class MenuTest : GameTest
	{
		/// <summary>
		/// A menu entry that draws nothing and only counts its selections through Select, so the
		/// list can be driven without a renderer.
		/// </summary>
		private sealed class Item : ITextMenu
		{
			public string Text { get { return ""; } }
			public Action Select { get; set; }
			public Vector2 Point { get { return Vector2.Zero; } }
			public void Render(DisplayRenderer dr, bool isCursolView) { }
		}

		[Fact]
		public void TitleZOpensTheChosenMenu()
		{
			Display.Scene = new TitleScene();
			Frame(Key.Z);
			Assert.IsType<GameModeSelectScene>(Display.Scene);

			// DownArrow first moves the cursor from the first title entry to the config entry.
			Display.Scene = new TitleScene();
			Frame(Key.DownArrow);
			Frame(Key.Z);
			Assert.IsType<ConfigScene>(Display.Scene);
		}

		[Fact]
		public void MenuCursorWrapsAndWaitsTwelveFramesWhileHeld()
		{
			var list = new TextMenuList<Item>();
			var selected = 0;
			for (int i = 0; i < 3; i++) { list.List.Add(new Item { Select = () => selected++ }); }

			// UpArrow from index 0 wraps at once to the last of the 3 entries; while it is held,
			// the cursor stays put for the next 11 reads and moves on the 12th (2 to 1).
			list.Updata(Press(Key.UpArrow));
			Assert.Equal(2, list.SelectMenuIndex);
			for (int i = 0; i < 11; i++) { list.Updata(Press(Key.UpArrow)); }
			Assert.Equal(2, list.SelectMenuIndex);
			list.Updata(Press(Key.UpArrow));
			Assert.Equal(1, list.SelectMenuIndex);

			// Twelve empty reads release the key; then DownArrow moves 1 to 2 at once, and 12 more
			// held reads move it again, wrapping 2 to 0.
			for (int i = 0; i < 12; i++) { list.Updata(Press()); }
			list.Updata(Press(Key.DownArrow));
			for (int i = 0; i < 12; i++) { list.Updata(Press(Key.DownArrow)); }
			Assert.Equal(0, list.SelectMenuIndex);

			// Z held over two reads selects only once.
			list.Updata(Press(Key.Z));
			list.Updata(Press(Key.Z));
			Assert.Equal(1, selected);
		}

		[Fact]
		public void ConfigBindsTheNextKeyPressedAndReturnsToTitle()
		{
			Display.Scene = new ConfigScene();
			Frame(Key.Z);
			// A W held in the frame right after Z is not bound yet; the binding takes hold only
			// after an empty frame, W again and another empty frame.
			Frame(Key.W);
			Assert.Equal(Key.UpArrow, UseKeyButton.Up.GetAtt().NowKey);
			Frame();
			Frame(Key.W);
			Frame();
			Assert.Equal(Key.W, UseKeyButton.Up.GetAtt().NowKey);
			// The binding replaces the default: W now counts as Up and UpArrow no longer does.
			Assert.True(Press(Key.W).IsUseKeyPress(UseKeyButton.Up));
			Assert.False(Press(Key.UpArrow).IsUseKeyPress(UseKeyButton.Up));

			// As Up, W now moves the cursor, and Z on the entry it reaches returns to the title.
			Frame(Key.W);
			Frame(Key.Z);
			Assert.IsType<TitleScene>(Display.Scene);
		}

		[Fact]
		public void ConfigDataSavesBindingsByNameAndLoadsThemOrTheDefaults()
		{
			UseKeyButton.Shot.GetAtt().NowKey = Key.A;
			ConfigData.Save();
			// Save writes one key name per line, so the new Shot key A stands seventh of the
			// eight.
			Assert.Equal(new[] { "UpArrow", "DownArrow", "LeftArrow", "RightArrow", "Z", "X", "A", "P" }, File.ReadAllLines("config.txt"));

			UseKeyButton.Shot.GetAtt().Reset();
			ConfigData.Load();
			Assert.Equal(Key.A, UseKeyButton.Shot.GetAtt().NowKey);

			File.Delete("config.txt");
			// Without config.txt, Load gives Shot its default key C.
			ConfigData.Load();
			Assert.Equal(Key.C, UseKeyButton.Shot.GetAtt().NowKey);
		}

		[Theory]
		[InlineData(null, "むずかしいモード", 200)]
		[InlineData("veryHard.txt", "超むずモード", 350)]
		[InlineData("last.txt", "むりだよモード+3", 850)]
		public void ModeSelectOffersTheUnlockedModesAndStartsTheChosenOne(string unlock, string mode, int floor)
		{
			// Each unlock file adds a mode, and one UpArrow reaches the mode named in the case;
			// the chosen mode sets the start floor (200, 350 or 850) and clears the earlier score
			// of 99.
			if (unlock != null) { File.Create(unlock).Dispose(); }
			PlayerState.Instance.Score = 99;
			Display.Scene = new GameModeSelectScene();

			Frame(Key.UpArrow);
			Frame(Key.Z);

			Assert.IsType<ActionScene>(Display.Scene);
			Assert.Equal(mode, PlayerState.Instance.GameMode);
			Assert.Equal(floor, PlayerState.Instance.NowFloor);
			Assert.Equal(0, PlayerState.Instance.Score);
		}
	}
}

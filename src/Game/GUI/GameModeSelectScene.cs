/*
 * Builds the game-mode menu, where each entry resets the play data with its own label and a start
 * floor and then switches to a new ActionScene. The four base modes are always listed. The
 * PlayData flags IsRunVeryHardMode and IsRunLastMode add further entries. Updata passes keyboard
 * input to the menu list, and Render draws a prompt above the list.
 */
using SharpDX;
using System.Collections.Generic;

using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Game.GUI {
	internal sealed class GameModeSelectScene : Scene {
		private readonly TextMenuList<Menu> menuList = new TextMenuList<Menu>();

		public GameModeSelectScene() {
			// Each callback reads the label back through menuList.NowSelectMenu at the moment it
			// runs, instead of capturing the string. The mode name passed to PlayData.Reset is
			// therefore whatever entry the cursor is on.
			menuList.List.Add(new Menu("はじめてモード", 80, 100, () => {
				PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.BeginnerModeStartFloor);
				Display.Scene = new ActionScene();
			}));
			menuList.List.Add(new Menu("かんたんモード", 80, 140, () => {
				PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.EasyModeStartFloor);
				Display.Scene = new ActionScene();
			}));
			menuList.List.Add(new Menu("ふつうモード", 80, 180, () => {
				PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.MediumModeStartFloor);
				Display.Scene = new ActionScene();
			}));
			menuList.List.Add(new Menu("むずかしいモード", 80, 220, () => {
				PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.HardModeStartFloor);
				Display.Scene = new ActionScene();
			}));

			// This entry exists only when the flag is set. It continues the first column at the
			// next 40-unit step, at y 260.
			if(PlayData.IsRunVeryHardMode) {
				menuList.List.Add(new Menu("超むずモード", 80, 260, () => {
					PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.VeryHardModeStartFloor);
					Display.Scene = new ActionScene();
				}));
			}

			// These entries open a second column at x 250. The three extra variants pass the
			// literal start floors 650, 750 and 850 rather than a PlayData constant.
			if(PlayData.IsRunLastMode) {
				menuList.List.Add(new Menu("むりだよモード", 250, 100, () => {
					PlayData.Reset(menuList.NowSelectMenu.Text, PlayData.LastModeStartFloor);
					Display.Scene = new ActionScene();
				}));
				menuList.List.Add(new Menu("むりだよモード+1", 250, 140, () => {
					PlayData.Reset(menuList.NowSelectMenu.Text, 650);
					Display.Scene = new ActionScene();
				}));
				menuList.List.Add(new Menu("むりだよモード+2", 250, 180, () => {
					PlayData.Reset(menuList.NowSelectMenu.Text, 750);
					Display.Scene = new ActionScene();
				}));
				menuList.List.Add(new Menu("むりだよモード+3", 250, 220, () => {
					PlayData.Reset(menuList.NowSelectMenu.Text, 850);
					Display.Scene = new ActionScene();
				}));
			}
		}

		/// <summary>
		/// Pairs a label and a screen position with the action run on selection. Drawing is
		/// delegated to TextMenuEx.RenderMenu together with the cursor flag.
		/// </summary>
		private sealed class Menu : ITextMenu {
			public string Text { get; private set; }
			public Vector2 Point { get; private set; }
			public System.Action Select { get; private set; }

			public Menu(string text, float x, float y, System.Action select) {
				Text   = text;
				Point  = new Vector2(x, y);
				Select = select;
			}
			public void Render(DisplayRenderer dr, bool isCursorView) {
				TextMenuEx.RenderMenu(this, dr, isCursorView);
			}
		}

		public override void Updata(KeyboardEvent e) {
			menuList.Updata(e);
		}

		public override void Render(DisplayRenderer dr) {
			dr.DrawTextSmall("・モードを選択してください", Color.Lime, 100, 20);
			menuList.Render(dr);
		}
	}
}

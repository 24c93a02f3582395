/*
 * Shows the result of a finished run and returns to the title on a fresh press of the OkayAndJump
 * key.
 */
using SharpDX;

using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Game.GUI {
	internal sealed class GameOverScene : Scene {
		/// <summary>
		/// The save happens in the constructor, so it runs once each time this scene is created and
		/// before its first frame.
		/// </summary>
		public GameOverScene() {
			PlayData.Save();
		}

		public override void Updata(KeyboardEvent e) {
			// The check uses only the StartPress state, not any key-down state.
			if(e.GetUseKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress) {
				Display.Scene = new TitleScene();
			}
		}

		public override void Render(DisplayRenderer dr) {
			dr.DrawTextSmall(PlayerState.Instance.GameMode + "でプレイし、",      Color.Lime,  50,  40);
			// NowFloor is shown plus one, so a NowFloor of 0 displays as floor 1.
			dr.DrawTextSmall("フロア " + (PlayerState.Instance.NowFloor+1) + "でゲームオーバー", Color.Lime,  50,  70);
			dr.DrawTextSmall("脱出回数 "+ PlayerState.Instance.EscapeCount,       Color.Lime,  50, 120);
			dr.DrawTextSmall("　　得点 " + PlayerState.Instance.Score,            Color.Lime,  50, 150);
			dr.DrawTextSmall("上記結果を「結果.txt」として保存しました",           Color.Lime,  50, 200);
			dr.DrawTextSmall(UseKeyButton.OkayAndJump.GetAtt().NowKey + "キーを押すとタイトルへ",  Color.Lime,  50, 270);
		}
	}
}

/*
 * Vertical text menu that holds ITextMenu items and draws a cursor sprite beside the selected one.
 * Up and Down move the selection, at most once every 12 frames while held. On the frame the jump
 * key is first pressed, the selected item's Select is called.
 */
using System.Collections.Generic;
using System.Linq;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game
{
	internal sealed class TextMenuList<T> where T : ITextMenu
	{
		private const int menuChangeDelay = 12;
		private int selectMenuIndex;
		private int menuChangeTime;

		public int SelectMenuIndex
		{
			get { return selectMenuIndex; }
			set
			{
				var min = 0;
				var max = List.Count - 1;

				// The selection wraps around. With 3 items, -1 becomes 2 and 3 becomes 0.
				selectMenuIndex = value < min ? max : value > max ? min : value;
			}
		}

		public T NowSelectMenu { get { return List[SelectMenuIndex]; } }

		public int MenuChangeTime
		{
			get { return menuChangeTime; }
			set
			{
				var min = 0;

				menuChangeTime = value < min ? min : value;
			}
		}

		public bool CanMenuChange { get { return MenuChangeTime == 0; } }

		public List<T> List = new List<T>();

		public void Render(DisplayRenderer dr)
		{
			for (int i = 0; i < List.Count; i++)
			{
				List[i].Render(dr, SelectMenuIndex == i);
			}
		}

		public void Updata(KeyboardEvent e)
		{
			// Counts the delay down before checking it, so the next move can happen on the frame
			// the count reaches 0.
			MenuChangeTime -= 1;

			if (CanMenuChange)
			{
				if (e.IsUseKeyPress(UseKeyButton.Up))
				{
					SelectMenuIndex -= 1;
					MenuChangeTime = menuChangeDelay;
				}
				else if (e.IsUseKeyPress(UseKeyButton.Down))
				{
					SelectMenuIndex += 1;
					MenuChangeTime = menuChangeDelay;
				}
			}

			if (e.GetUseKeyState(UseKeyButton.OkayAndJump) == UseKeyState.StartPress)
				List[SelectMenuIndex].Select();
		}
	}

	internal static class TextMenuEx
	{
		public static float GetX(this ITextMenu ex) { return ex.Point.X; }
		public static float GetY(this ITextMenu ex) { return ex.Point.Y; }

		public static void RenderMenu(this ITextMenu ex, DisplayRenderer dr, bool isCursorView)
		{
			if (isCursorView)
			{
				// The cursor sprite sits 30 units to the left of the item's text.
				dr.DrawImage(BitmapResource.Player, Direction.Right, ex.GetX() - 30, ex.GetY());
			}
			dr.DrawTextSmall(ex.Text, SharpDX.Color.Lime, ex.GetX(), ex.GetY());
		}
	}
}

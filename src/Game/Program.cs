/*
 * Entry point plus shared layout constants for the window, the map and the tile size. Main loads
 * the configuration, shows the display starting on the title scene, and saves the configuration
 * only after Show returns.
 */
using System;
using System.Windows.Forms;
using SharpDX;
using QuickEscaper2.Game.GUI;

namespace QuickEscaper2.Game
{
	internal static class Program
	{
		public const int DefaultWidth = 440;
		public const int DefaultHeight = 340;
		public const string Name = "クイックエスケーパー2";
		public const string Copyright = "(C) さくしゃ 2016";

		public const float MassWidth = 20;
		public const float MassHeight = 20;

		public const float MapWidth = 400;
		public const float MapHeight = 240;
		public static Size2F MapSize { get { return new Size2F(MapWidth, MapHeight); } }
		public static RectangleF MapRect { get { return new RectangleF(0, 0, MapWidth, MapHeight); } }

		public const float MapBottomLine = 220;

		/// <summary>
		/// アプリケーションのメインエントリ ポイント
		/// </summary>
		[STAThread]
		private static void Main()
		{
			ConfigData.Load();
			Start();
			ConfigData.Save();
		}

		private static void Start()
		{
			var display = Display.Instance;
			display.Scene = new TitleScene();
			display.Show();
		}
	}
}

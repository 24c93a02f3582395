using System;
using System.IO;
using SharpDX.DirectInput;
using Xunit;
using QuickEscaper2.Game;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.State;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickEscaper2.Tests
{
	/// <summary>Runs the game in a temporary working folder and presses keys as Display.Updata reads them.</summary>
	public abstract class GameTest
	{
		/// <summary>
		/// Copies the PNGs into a new temp folder and makes it the working directory. The game
		/// reads its images and writes its save files relative to that folder.
		/// </summary>
		static GameTest()
		{
			var folder = Path.Combine(Path.GetTempPath(), "QuickEscaper2.Tests." + Guid.NewGuid().ToString("N"));
			var resources = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "リソース");
			foreach (var file in Directory.GetFiles(resources, "*.png", SearchOption.AllDirectories))
			{
				var copy = Path.Combine(folder, "リソース", file.Substring(resources.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			Environment.CurrentDirectory = folder;
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(folder, true);
		}

		/// <summary>
		/// All game state is static, so tests run one at a time. Save and unlock files are deleted,
		/// and key bindings are reset, so each test starts with the defaults.
		/// </summary>
		protected GameTest()
		{
			foreach (var name in new[] { "config.txt", "結果.txt", "veryHard.txt", "last.txt" }) { File.Delete(name); }
			foreach (var button in EnumHelper<UseKeyButton>.GetValues()) { button.GetAtt().Reset(); }
			// Releases all keys, so no key stays held from the previous test.
			Press();
		}

		internal static Display Display { get { return Display.Instance; } }

		/// <summary>Holds these keys (and no others) and reads them, as Display.Updata does.</summary>
		internal static KeyboardEvent Press(params Key[] keys)
		{
			// Clears every key first. A key counts as newly pressed only when it was up on the
			// previous read.
			foreach (var key in EnumHelper<Key>.GetValues()) { Keyboard.SetKey(key, false); }
			foreach (var key in keys) { Keyboard.SetKey(key, true); }
			KeyboardEvent.Instance.Updata();
			return KeyboardEvent.Instance;
		}

		/// <summary>One frame of the scene with these keys held.</summary>
		protected static void Frame(params Key[] keys)
		{
			Display.Scene.Updata(Press(keys));
		}

		/// <summary>Starts a floor as the mode select does.</summary>
		internal static PlayerState Start(int floor)
		{
			PlayData.Reset("テスト", floor);
			Display.Scene = new ActionScene();
			return PlayerState.Instance;
		}

		protected static void Frames(int count, params Key[] keys)
		{
			for (int i = 0; i < count; i++) { Frame(keys); }
		}
	}
}

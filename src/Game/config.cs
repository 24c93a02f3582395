/*
 * Stores key bindings in config.txt, one key name per line, in UseKeyButton enum order. Load reads
 * them back, or resets every binding to its default when the file is missing.
 */
using System.IO;
using SharpDX;
using SharpDX.DirectInput;

using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game {
	internal static class ConfigData {
		private const string filePath = "config.txt";

		public static void Load() {
			if(File.Exists(filePath)) {
				using(var sr = new StreamReader(filePath)) {
					foreach(var i in EnumHelper<UseKeyButton>.GetValues()) {
						// Line order must match the order Save writes, since each line is assigned
						// to the next button in enum order.
						i.GetAtt().NowKey = EnumHelper<Key>.Parse(sr.ReadLine());
					}
				}
			}
			else {
				foreach(var i in EnumHelper<UseKeyButton>.GetValues()) {
					i.GetAtt().Reset();
				}
			}
		}
		public static void Save() {
			using(var sw = new StreamWriter(filePath)) {
				foreach(var i in EnumHelper<UseKeyButton>.GetValues()) {
					sw.WriteLine(i.GetAtt().NowKey);
				}
			}
		}
	}
}

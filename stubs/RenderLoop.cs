// Stand-in for SharpDX's Windows-only parts: SharpDX.Windows.RenderLoop, a frame loop of about 60 frames a second that also hands the window's keys to the DirectInput stand-in.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using SharpDX.DirectInput;

namespace SharpDX.Windows
{
	public static class RenderLoop
	{
		private const double frameMilliseconds = 1000.0 / 60;

		public static void Run(Form form, Action renderCallback)
		{
			var closed = false;
			form.FormClosed += (s, e) => closed = true;
			form.KeyDown += (s, e) => SetKey(e.KeyCode, true);
			form.KeyUp += (s, e) => SetKey(e.KeyCode, false);
			form.Show();
			form.Activate();

			var clock = Stopwatch.StartNew();
			var next = 0.0;
			while (true)
			{
				Application.DoEvents();
				if (closed) { return; }
				renderCallback();

				next = Math.Max(next + frameMilliseconds, clock.Elapsed.TotalMilliseconds);
				var wait = next - clock.Elapsed.TotalMilliseconds;
				if (wait > 0) { Thread.Sleep((int)wait); }
			}
		}

		private static void SetKey(Keys keyCode, bool pressed)
		{
			var name = keyCode.ToString();
			if (keyCode >= Keys.Left && keyCode <= Keys.Down) { name += "Arrow"; }
			if (Enum.IsDefined(typeof(Key), name)) { Keyboard.SetKey((Key)Enum.Parse(typeof(Key), name), pressed); }
		}
	}
}

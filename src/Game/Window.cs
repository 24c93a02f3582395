/*
 * Display is a singleton that owns the window and the renderer and runs the render loop. Scene
 * logic updates only while the window is focused, but every frame is drawn. Assigning Scene links
 * the scene back to this display and unloads every bitmap resource. scene stays null until a Scene
 * is assigned, so that must happen before Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Windows;

using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.GUI {
	internal sealed class Display {
		public static readonly Display Instance = new Display();

		public const int DefaultWidth  = 440;
		public const int DefaultHeight = 340;

		private readonly Form            form;
		private readonly DisplayRenderer renderer;
		private          Scene           scene;

		public Scene Scene {
			get { return scene; }

			set {
				// The back-reference is set before the scene becomes current, and a null value
				// throws here.
				value.Display = this;
				scene         = value;

				// Every bitmap resource is unloaded on each scene change, and then a full garbage
				// collection is forced.
				ResourceClear();
			}
		}

		private Display() {
			form     = CreateForm();
			renderer = new DisplayRenderer(form.Handle);
		}

		private Form CreateForm() {
			var form = new Form();

			form.Text          = "クイックエスケーパー2";
			form.ClientSize    = new Size(DefaultWidth, DefaultHeight);
			form.MaximizeBox   = false;
			form.Icon          = Icon.ExtractAssociatedIcon(typeof(Program).Assembly.Location);
			form.FormBorderStyle = FormBorderStyle.FixedSingle;

			return form;
		}

		public void Show() {
			RenderLoop.Run(form, () => {
				// Input and game logic pause while another window is active, but the current scene
				// keeps being drawn.
				if(Form.ActiveForm == form) {
					Updata();
				}
				Render();
			});
		}

		private void Updata() {
			// The keyboard is polled before the scene reads it, so the scene sees this frame's
			// state.
			KeyboardEvent.Instance.Updata();
			scene.Updata(KeyboardEvent.Instance);
		}

		private void Render() {
			renderer.Begin();
			scene.Render(renderer);
			renderer.End();
		}

		private void ResourceClear() {
			foreach(var i in EnumHelper<BitmapResource>.GetValues()) {
				i.GetAtt().Unload();
			}
			
			System.GC.Collect();
		}
	}
}

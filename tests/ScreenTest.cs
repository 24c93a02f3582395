/*
 * Gives DisplayRenderer a real window handle, loads every BitmapResource, then renders each scene
 * once between Begin and End, the floor-2 action scene both before and after pausing.
 */
using System.Windows.Forms;
using SharpDX.DirectInput;
using Xunit;
using QuickEscaper2.Game;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Tests
{
	public sealed class ScreenTest : GameTest
	{
		[Fact]
		public void EveryImageLoadsAndEveryScreenDraws()
		{
			using (var form = new Form())
			{
				var dr = new DisplayRenderer(form.Handle);
				foreach (var resource in EnumHelper<BitmapResource>.GetValues())
				{
					Assert.NotNull(resource.GetAtt().Load(dr));
				}

				var p = Start(2);
				EnemyState.List.Add(new EnemyState(EnemyType.SwordMan, Direction.Left, 300));
				// The damage and a C shot give the action scene invincibility and a shot to draw.
				p.AddDamage();
				Frame(Key.C);
				System.Action<Scene> render = scene => { dr.Begin(); scene.Render(dr); dr.End(); };
				render(new TitleScene());
				render(new GameModeSelectScene());
				render(new ConfigScene());
				render(Display.Scene);
				Frame(Key.P);
				render(Display.Scene);
				render(new GameOverScene());
			}
		}
	}
}

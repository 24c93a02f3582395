/*
 * Wraps a Direct2D window render target and a DirectWrite text format, and uses them to draw the
 * game's rectangles, sprites and text into one window. The constructor creates both factories and
 * the resources built from them. Each frame is meant to call Begin, then the draw calls, then End.
 * One shared solid brush is recoloured before each coloured draw. Every draw call sets the render
 * target's transform itself, because sprite drawing leaves a horizontal mirror in place that would
 * otherwise carry over to later calls.
 */
using System;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.Windows;
using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.GUI
{
	using DX2D1 = SharpDX.Direct2D1;

	internal sealed class DisplayRenderer
	{
		public DX2D1.Factory Dx2DFactory { get; private set; }
		public WindowRenderTarget RenderTarget { get; private set; }
		public SolidColorBrush ColorBrush { get; private set; }

		public SharpDX.DirectWrite.Factory DxWriteFactory { get; private set; }
		public TextFormat TextFormatSmall { get; private set; }

		public DisplayRenderer(IntPtr hwnd)
		{
			InitDx2D(hwnd);
			InitDxWrite();
		}

		private void InitDx2D(IntPtr hwnd)
		{
			Dx2DFactory = new DX2D1.Factory();
			// The target's pixel size is fixed at the program's default size of 440 by 340.
			RenderTarget = new WindowRenderTarget(Dx2DFactory, new RenderTargetProperties(), new HwndRenderTargetProperties() { Hwnd = hwnd, PixelSize = new SharpDX.Size2(Program.DefaultWidth, Program.DefaultHeight), });
			ColorBrush = new SolidColorBrush(RenderTarget, SharpDX.Color.Black);
			// Aliased shapes and text keep pixel-art edges hard instead of blending them.
			RenderTarget.AntialiasMode = AntialiasMode.Aliased;
			RenderTarget.TextAntialiasMode = TextAntialiasMode.Aliased;
		}

		private void InitDxWrite()
		{
			DxWriteFactory = new SharpDX.DirectWrite.Factory();
			TextFormatSmall = new TextFormat(DxWriteFactory, "MS Gothic", 16);
		}

		/// <summary>
		/// 描画開始
		/// </summary>
		public void Begin()
		{
			RenderTarget.BeginDraw();
			RenderTarget.Clear(SharpDX.Color.Black);
		}

		/// <summary>
		/// 描画終了
		/// </summary>
		public void End()
		{
			RenderTarget.EndDraw();
		}

		public void DrawRectangle(SharpDX.Color color, float x, float y, float width, float height)
		{
			ColorBrush.Color = color;
			// Resets the transform to identity scale, so a mirror left by DrawImage or
			// DrawImageMask does not flip this rectangle.
			RenderTarget.Transform = SharpDX.Matrix3x2.Scaling(1, 1);
			RenderTarget.DrawRectangle(new SharpDX.RectangleF(x, y, width, height), ColorBrush);
		}

		public void FillRectangle(SharpDX.Color color, float x, float y, float width, float height)
		{
			ColorBrush.Color = color;
			RenderTarget.Transform = SharpDX.Matrix3x2.Scaling(1, 1);
			RenderTarget.FillRectangle(new SharpDX.RectangleF(x, y, width, height), ColorBrush);
		}

		public void DrawImage(BitmapResource resource, Direction dir, float x, float y)
		{
			var att = resource.GetAtt();
			var frameSize = att.FrameSize;
			// The pivot is the frame's horizontal centre, so mirroring keeps the sprite in place.
			// For example, x = 100 with a 20-wide frame pivots at 110.
			var dirCenter = new SharpDX.Vector2(x + frameSize.Width / 2, y);
			var rect = new SharpDX.RectangleF(x, y, frameSize.Width, frameSize.Height);

			// Left gives a scale of -1, which mirrors the sprite around the pivot, and Right gives
			// 1, which leaves it unchanged; any other direction throws in GetDirectionInt.
			RenderTarget.Transform = SharpDX.Matrix3x2.Scaling(dir.GetDirectionInt(), 1, dirCenter);
			RenderTarget.DrawBitmap(att.Load(this), rect, 1, BitmapInterpolationMode.NearestNeighbor);
		}

		public void DrawImageMask(BitmapResource resource, SharpDX.Color color, Direction dir, float x, float y)
		{
			var att = resource.GetAtt();
			var frameSize = att.FrameSize;
			var dirCenter = new SharpDX.Vector2(x + frameSize.Width / 2, y);
			var rect = new SharpDX.RectangleF(x, y, frameSize.Width, frameSize.Height);

			ColorBrush.Color = color;
			RenderTarget.Transform = SharpDX.Matrix3x2.Scaling(dir.GetDirectionInt(), 1, dirCenter);
			// Paints the brush colour through the bitmap's alpha, giving a one-colour silhouette
			// of the sprite in the same mirrored position.
			RenderTarget.FillOpacityMask(att.Load(this), ColorBrush, OpacityMaskContent.Graphics, rect, null);
		}

		public void DrawTextSmall(string text, SharpDX.Color color, float x, float y)
		{
			ColorBrush.Color = color;
			RenderTarget.Transform = SharpDX.Matrix3x2.Scaling(1, 1);
			// The layout box runs the full default window size from the given corner, so only that
			// large box wraps or clips the text.
			RenderTarget.DrawText(text, TextFormatSmall, new SharpDX.RectangleF(x, y, Program.DefaultWidth, Program.DefaultHeight), ColorBrush);
		}
	}

	internal static class DirectionEx
	{
		/// <summary>
		/// Maps a direction to a horizontal sign, which is used both for mirroring sprites and as a
		/// movement multiplier.
		/// </summary>
		public static float GetDirectionInt(this Direction ex)
		{
			switch (ex)
			{
				case Direction.Left: return -1;
				case Direction.Right: return 1;
				default: throw new NotImplementedException();
			}
		}
	}
}

// Stand-in for SharpDX's Windows-only parts: SharpDX.Direct2D1, drawing with System.Drawing into a back buffer that EndDraw shows in the window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using SharpDX.DirectWrite;
using SharpDX.WIC;

namespace SharpDX.Direct2D1
{
	/// <summary>
	/// Imitates Direct2D drawing with System.Drawing: BeginDraw opens a Graphics on a back buffer,
	/// each draw call reapplies the current Transform and antialias modes through Prepare, and
	/// EndDraw copies the buffer onto the window.
	/// </summary>
	public sealed class Factory { }

	public struct RenderTargetProperties { }

	public struct HwndRenderTargetProperties
	{
		public IntPtr Hwnd;
		public Size2 PixelSize;
	}

	public enum AntialiasMode { PerPrimitive, Aliased }

	public enum TextAntialiasMode { Default, Aliased }

	public enum BitmapInterpolationMode { NearestNeighbor, Linear }

	public enum OpacityMaskContent { Graphics, TextNatural, TextGdiCompatible }

	public sealed class SolidColorBrush
	{
		/// <summary>
		/// The render target argument is ignored here, while in SharpDX the brush is created on
		/// that render target.
		/// </summary>
		public SolidColorBrush(WindowRenderTarget renderTarget, Color color) { Color = color; }

		public Color Color { get; set; }

		internal System.Drawing.SolidBrush Create() { return new System.Drawing.SolidBrush(WindowRenderTarget.ToDrawing(Color)); }
	}

	public sealed class Bitmap : IDisposable
	{
		internal System.Drawing.Bitmap Image { get; private set; }

		public static Bitmap FromWicBitmap(WindowRenderTarget renderTarget, FormatConverter converter)
		{
			var source = converter.Image;
			return new Bitmap { Image = source.Clone(new System.Drawing.Rectangle(0, 0, source.Width, source.Height), source.PixelFormat) };
		}

		public void Dispose() { Image.Dispose(); }
	}

	public sealed class WindowRenderTarget
	{
		private readonly Control window;
		private readonly System.Drawing.Bitmap buffer;
		private readonly Stack<GraphicsState> clips = new Stack<GraphicsState>();
		private Graphics graphics;

		public WindowRenderTarget(Factory factory, RenderTargetProperties properties, HwndRenderTargetProperties hwndProperties)
		{
			window = Control.FromHandle(hwndProperties.Hwnd);
			buffer = new System.Drawing.Bitmap(hwndProperties.PixelSize.Width, hwndProperties.PixelSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			Transform = Matrix3x2.Identity;
		}

		public AntialiasMode AntialiasMode { get; set; }
		public TextAntialiasMode TextAntialiasMode { get; set; }
		public Matrix3x2 Transform { get; set; }

		internal static System.Drawing.Color ToDrawing(Color color) { return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B); }

		private static System.Drawing.RectangleF ToDrawing(RectangleF rect) { return new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height); }

		private Graphics Prepare()
		{
			var m = Transform;
			graphics.Transform = new System.Drawing.Drawing2D.Matrix(m.M11, m.M12, m.M21, m.M22, m.M31, m.M32);
			graphics.SmoothingMode = AntialiasMode == AntialiasMode.Aliased ? SmoothingMode.None : SmoothingMode.AntiAlias;
			graphics.TextRenderingHint = TextAntialiasMode == TextAntialiasMode.Aliased ? TextRenderingHint.SingleBitPerPixelGridFit : TextRenderingHint.AntiAliasGridFit;
			return graphics;
		}

		public void BeginDraw()
		{
			graphics = Graphics.FromImage(buffer);
		}

		public void EndDraw()
		{
			graphics.Dispose();
			graphics = null;
			using (var screen = window.CreateGraphics())
			{
				screen.DrawImageUnscaled(buffer, 0, 0);
			}
		}

		public void Clear(Color color)
		{
			graphics.Clear(ToDrawing(color));
		}

		public void DrawRectangle(RectangleF rect, SolidColorBrush brush)
		{
			using (var b = brush.Create())
			using (var pen = new Pen(b))
			{
				Prepare().DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}

		public void FillRectangle(RectangleF rect, SolidColorBrush brush)
		{
			using (var b = brush.Create())
			{
				Prepare().FillRectangle(b, ToDrawing(rect));
			}
		}

		private void DrawImage(Bitmap bitmap, RectangleF rect, ColorMatrix colors, InterpolationMode interpolation)
		{
			var g = Prepare();
			var image = bitmap.Image;
			var corners = new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Left, rect.Bottom) };
			g.InterpolationMode = interpolation;
			g.PixelOffsetMode = PixelOffsetMode.Half;
			using (var attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(colors);
				g.DrawImage(image, corners, new System.Drawing.RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel, attributes);
			}
		}

		public void DrawBitmap(Bitmap bitmap, RectangleF rect, float opacity, BitmapInterpolationMode interpolationMode)
		{
			var interpolation = interpolationMode == BitmapInterpolationMode.NearestNeighbor ? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
			DrawImage(bitmap, rect, new ColorMatrix { Matrix33 = opacity }, interpolation);
		}

		/// <summary>Fills the bitmap's opaque pixels with the brush's colour.</summary>
		public void FillOpacityMask(Bitmap opacityMask, SolidColorBrush brush, OpacityMaskContent content, RectangleF? destinationRectangle, RectangleF? sourceRectangle)
		{
			// The content and sourceRectangle arguments are ignored and the whole mask is drawn,
			// unlike Direct2D, which draws only the source rectangle's part of the mask.
			var c = brush.Color;
			var colors = new ColorMatrix(new[]
			{
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, c.A / 255f, 0 },
				new float[] { c.R / 255f, c.G / 255f, c.B / 255f, 0, 1 },
			});
			var image = opacityMask.Image;
			DrawImage(opacityMask, destinationRectangle ?? new RectangleF(0, 0, image.Width, image.Height), colors, InterpolationMode.NearestNeighbor);
		}

		public void DrawText(string text, TextFormat textFormat, RectangleF layoutRect, SolidColorBrush brush)
		{
			using (var b = brush.Create())
			{
				Prepare().DrawString(text, textFormat.Font, b, ToDrawing(layoutRect));
			}
		}

		public void PushAxisAlignedClip(RectangleF clipRect, AntialiasMode antialiasMode)
		{
			// The antialiasMode argument is ignored here, unlike Direct2D, which uses it for the
			// clip's edges.
			var g = Prepare();
			clips.Push(g.Save());
			g.SetClip(ToDrawing(clipRect), CombineMode.Intersect);
		}

		public void PopAxisAlignedClip()
		{
			graphics.Restore(clips.Pop());
		}
	}
}

/*
 * An attribute on each BitmapResource value that holds a PNG path and frame size, plus a cached
 * Direct2D bitmap for that resource. GetAtt finds the attribute by the enum's integer value. Load
 * decodes the file once through WIC and keeps returning that bitmap until Unload disposes it.
 */
using System;
using System.IO;
using QuickEscaper2.Game.GUI;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.WIC;
using Bitmap = SharpDX.Direct2D1.Bitmap;
using PixelFormat = SharpDX.WIC.PixelFormat;

namespace QuickEscaper2.Game.Resource
{
	internal sealed class BitmapResourceAttribute : Attribute
	{
		private static BitmapResourceAttribute[] ary = AttributeLoader.LoadAllFromEnum<BitmapResource, BitmapResourceAttribute>();
		private Bitmap bitmap;
		public static BitmapResourceAttribute GetAtt(BitmapResource e)
		{
			return ary[(int)e];
		}
		public string Path { get; private set; }
		public Size2F FrameSize { get; private set; }
		public BitmapResourceAttribute(string name, int frameWidth, int frameHeight)
		{
			Path = "リソース/" + name + ".png";
			FrameSize = new Size2F(frameWidth, frameHeight);
		}
		public Bitmap Load(DisplayRenderer dr)
		{
			if (bitmap == null) { bitmap = LoadImage(dr); }
			return bitmap;
		}
		public void Unload()
		{
			// The field is cleared inside the using, so the old bitmap is still disposed. If
			// nothing was loaded, the using does nothing.
			using (bitmap) { bitmap = null; }
		}
		public Bitmap LoadImage(DisplayRenderer dr)
		{
			using (var fileStream = new FileStream(Path, FileMode.Open))
			using (var factory = new ImagingFactory())
			using (var decoder = new BitmapDecoder(factory, fileStream, DecodeOptions.CacheOnDemand))
			using (var frame = decoder.GetFrame(0))
			using (var f = new FormatConverter(factory))
			{
				// Only the first frame is decoded, and it is converted to 32-bit premultiplied
				// BGRA for the renderer's target.
				f.Initialize(frame, PixelFormat.Format32bppPBGRA);
				return Bitmap.FromWicBitmap(dr.RenderTarget, f);
			}
		}
	}
}

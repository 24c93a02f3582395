// Stand-in for SharpDX's Windows-only parts: SharpDX.WIC, decoding images with System.Drawing.
using System;
using System.Drawing;
using System.IO;

namespace SharpDX.WIC
{
	public sealed class ImagingFactory : IDisposable
	{
		public void Dispose() { }
	}

	public enum DecodeOptions { CacheOnDemand, CacheOnLoad }

	public static class PixelFormat
	{
		public static readonly System.Drawing.Imaging.PixelFormat Format32bppPBGRA = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
	}

	/// <summary>A frame of its decoder's image, valid while the decoder is; the decoder frees the image.</summary>
	public sealed class BitmapFrameDecode : IDisposable
	{
		internal BitmapFrameDecode(System.Drawing.Bitmap image) { Image = image; }

		internal System.Drawing.Bitmap Image { get; private set; }

		public void Dispose() { }
	}

	public sealed class BitmapDecoder : IDisposable
	{
		private readonly System.Drawing.Bitmap image;

		/// <summary>
		/// Decodes the whole image at once and ignores the options, whereas in SharpDX
		/// CacheOnDemand lets WIC decode lazily.
		/// </summary>
		public BitmapDecoder(ImagingFactory factory, Stream stream, DecodeOptions options)
		{
			using (var decoded = System.Drawing.Image.FromStream(stream))
			{
				image = new System.Drawing.Bitmap(decoded);
			}
		}

		/// <summary>A PNG holds one frame.</summary>
		public BitmapFrameDecode GetFrame(int index)
		{
			// Only frame 0 exists here, unlike WIC, where GIF or TIFF decoders can hold more.
			if (index != 0) { throw new ArgumentOutOfRangeException("index"); }
			return new BitmapFrameDecode(image);
		}

		public void Dispose() { image.Dispose(); }
	}

	public sealed class FormatConverter : IDisposable
	{
		public FormatConverter(ImagingFactory factory) { }

		internal System.Drawing.Bitmap Image { get; private set; }

		public void Initialize(BitmapFrameDecode source, System.Drawing.Imaging.PixelFormat format)
		{
			Image = new System.Drawing.Bitmap(source.Image.Width, source.Image.Height, format);
			using (var g = Graphics.FromImage(Image))
			{
				g.DrawImageUnscaled(source.Image, 0, 0);
			}
		}

		public void Dispose()
		{
			if (Image != null) { Image.Dispose(); }
		}
	}
}

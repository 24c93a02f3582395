// Stand-in for SharpDX's Windows-only parts: SharpDX.DirectWrite, text formats as System.Drawing fonts.
using System.Drawing;

namespace SharpDX.DirectWrite
{
	/// <summary>
	/// Unlike SharpDX's Factory, this one holds nothing and is not IDisposable.
	/// </summary>
	public sealed class Factory { }

	public sealed class TextFormat
	{
		public TextFormat(Factory factory, string fontFamilyName, float fontSize)
		{
			Font = new Font(fontFamilyName, fontSize, GraphicsUnit.Pixel);
		}

		internal Font Font { get; private set; }
	}
}
